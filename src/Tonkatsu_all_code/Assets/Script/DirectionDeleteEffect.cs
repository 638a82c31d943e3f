/*
 * Plays one particle effect from mDeleteEffect by index, together with a matching area sound. It
 * can do this at once, or after a wait through the coroutine.
 */
using UnityEngine;
using System.Collections;

public class DirectionDeleteEffect : SingletonCustom<DirectionDeleteEffect>
{
	public ParticleSystem[] mDeleteEffect;
	//------------------------------------------------------
	//
	//  Coroutines
	//
	//------------------------------------------------------
	public IEnumerator _StartDeleteEffect( int _effectNo, float _waitTime)
	{
		// The coroutine must be run with StartCoroutine; after _waitTime seconds it does the same
		// work as StartDeleteEffect.
		yield return new WaitForSeconds( _waitTime );
		mDeleteEffect[ _effectNo ].Play();
		switch( _effectNo ) {
			case 0 :
			default :
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.AREA01_DELETE );
				break;
			case 1 :
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.AREA02_DELETE );
				break;
			case 2 :
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.AREA03_DELETE );
				break;
		}
	}
	//エフェクトレンダリング
	public void StartDeleteEffect( int _effectNo )
	{
		// Indexes 1 and 2 each pick their own sound, and any other index gets the area-one sound;
		// an index past the array end throws here before any sound plays.
		mDeleteEffect[ _effectNo ].Play();
		switch( _effectNo ) {
			case 0 :
			default :
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.AREA01_DELETE );
				break;
			case 1 :
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.AREA02_DELETE );
				break;
			case 2 :
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.AREA03_DELETE );
				break;
		}
	}
}

/*
 * Plays a deletion particle effect with an area-specific sound and destroys its own object once
 * five seconds have passed after Play. The countdown runs only after Play, so an instance never
 * played stays in the scene; SetEffectMag and SetEffect adjust or replace the particle system it
 * drives.
 */
using UnityEngine;

public class ObjDeleteEffect : MonoBehaviour 
{

	float			mDestroyTime;
	public ParticleSystem			mDeleteEffect;
	
	bool			mPlayFlg;
// Use this for initialization
/*===========================================================================*/
	public void Awake () 
	{
		mDestroyTime	=	5.0f;
		mPlayFlg		=	false;
	}
	
// Update is called once per frame
/*===========================================================================*/
	public void Update ()
	{
		if( mPlayFlg )
		{
			mDestroyTime	-=	Time.deltaTime;
		
			// Strict less-than, so the object goes on the first frame after the full five seconds.
			if( mDestroyTime < 0.0f )
			{
				Destroy( gameObject );
			}
		}
	}
	
	
/*===========================================================================*/
	public void Play()
	{
		mPlayFlg		=	true;
		
		
		mDeleteEffect.Play();
		
		// Area 0 and any unmatched area number both use OBJ_DELETE_01.
		switch( Scene_Main.GetEndlessAreaNum() )
		{
			case 0:
			default:

				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_DELETE_01, false, 0.0f, 1.0f );

			break;
			
			
			case 1:

				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_DELETE_02, false, 0.0f, 1.0f );

			break;
			
			
			case 2:

				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_DELETE_03, false, 0.0f, 1.0f );

			break;
		}
	}
/*===========================================================================*/
	public void		SetEffectMag( float _mag )
	{
		// Size and emission grow by half the offset while x and z scale take the full factor: _mag
		// 3 gives 2 times size and rate and 3 times width; the changes multiply, so repeated calls
		// compound.
		mDeleteEffect.startSize	*=	1.0f + (_mag-1.0f)*0.5f;
		
		CalcManager.mCalcVector3			=	mDeleteEffect.transform.localScale;
		CalcManager.mCalcVector3.x		*=	_mag;
		CalcManager.mCalcVector3.z		*=	_mag;
		mDeleteEffect.transform.localScale	=	CalcManager.mCalcVector3;
	
		mDeleteEffect.emissionRate	*=	1.0f + (_mag-1.0f)*0.5f;
	
	}
	public ParticleSystem	GetEffect()
	{
		return	mDeleteEffect;
	}
	
	public void				SetEffect( ParticleSystem _effect )
	{
		mDeleteEffect	=	_effect;
	}
}

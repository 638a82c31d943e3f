/*
 * On its first collision, fades this object to transparent white with iTween over FADE_TIME and
 * then deactivates it.
 */
using UnityEngine;
using System.Collections;

public class GuideEffect : MonoBehaviour 
{
	bool		mHitFlg;
	Color		mColor;
	
	float		FADE_TIME	=	0.5f;
	
	void Awake()
	{
		mColor.a	=	0.0f;
		mColor.r	=	1.0f;
		mColor.g	=	1.0f;
		mColor.b	=	1.0f;
	}
	void Update()
	{
	}
	
	void	OnCollisionEnter( Collision _collision )
	{
		Debug.Log("Guide Effect > OnCollisionEnter");
		// mHitFlg is never cleared, so the fade runs only once per component.
		if( !mHitFlg )
		{
			mHitFlg	=	true;
			iTween.ColorTo( gameObject, iTween.Hash(	iTween.PARAM_LIST.COLOR			, mColor
													,	iTween.PARAM_LIST.TIME			, FADE_TIME
													,	iTween.PARAM_LIST.EASE_TYPE		, iTween.EaseType.easeOutCubic ) );
			// Waits the same FADE_TIME so deactivation follows the end of the fade.
			StartCoroutine( DisableGuideEffect( FADE_TIME ) );
		}

	}
	IEnumerator DisableGuideEffect( float _waitTime = 0.0f )
	{
		yield return new WaitForSeconds( _waitTime );
		
		gameObject.SetActive( false );
	}
}

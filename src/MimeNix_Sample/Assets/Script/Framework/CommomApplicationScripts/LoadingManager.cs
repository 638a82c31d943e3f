/*
 * Runs a full-screen fade by changing the alpha of mFadeSprite on each Update after STATE_FADE
 * starts it; GetFadeFlg lets callers wait while a fade runs.
 */
using UnityEngine;

//--------------------------------------------------------------------
// ローディング（フェード）管理
//---
// シーン切り替えのフェードアウトが終わったら、今のシーンを消して次のシーンを読み込み、
// フェードインしてポーズを解除する
//--------------------------------------------------------------------
public class LoadingManager : MonoBehaviour
{
	public enum FADE_TYPE
	{
		IN,
		OUT,
	}

	public	float					FADE_TIME	= 0.5f;
	public	tk2dSpriteController	mFadeSprite;		// フェード用の幕

	private	FADE_TYPE	mFadeType;
	private	bool		mFadeFlg;
	private	bool		mSceneChangeFlg;
	private	float		mFadeTime;

	public void STATE_FADE( FADE_TYPE _type, bool _sceneChangeFlg )
	{
		mFadeType		= _type;
		mSceneChangeFlg	= _sceneChangeFlg;
		mFadeFlg		= true;
		mFadeTime		= 0;
	}

	public void Update()
	{
		if( !mFadeFlg )
		{
			return;
		}

		mFadeTime += Time.deltaTime;
		// Progress is clamped to 1: with FADE_TIME 0.5, 0.2 s into a fade-in gives alpha 0.6.
		float rate = Mathf.Min( mFadeTime / FADE_TIME, 1.0f );
		mFadeSprite.ColorA = ( mFadeType == FADE_TYPE.IN ) ? 1.0f - rate : rate;
		if( mFadeTime < FADE_TIME )
		{
			return;
		}

		// シーン切り替え
		if( mFadeType == FADE_TYPE.OUT && mSceneChangeFlg )
		{
			SingletonCustom<SceneManager>.Instance.DestroyScene();
			SingletonCustom<SceneManager>.Instance.LoadScene();
			// The follow-up fade-in also carries true, but only an OUT fade changes scenes, so
			// this one ends normally.
			STATE_FADE( FADE_TYPE.IN, true );
			return;
		}

		mFadeFlg = false;
		// Any finished fade clears the pause level, even an out-fade with no scene change.
		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.NONE );
	}

	public bool GetFadeFlg()
	{
		return mFadeFlg;
	}
}

/*
 * Plays the endless-mode clear result. On enable it pops in the clear text, picks the stage
 * counter for the current endless area and animates it in, then shakes the background, using the
 * same delay values as the stage-clear result. The two buttons leave for the title or load the
 * main scene again.
 */
using System.Collections;
using UnityEngine;

public class ResultEndlessClearManager : MonoBehaviour {

	// メンバ
	public float SCALE_TIME = 0.5f;
	public float STAR_SCALE = 0.3f;
	public float SCALE_DELAY = 0.3f;
	public float DIRECTION_DELAY = 0.5f;
	public float CLEAR_TEXT_EXPAND_TIME = 1.0f;
	public float SHAKE_POWER = 5.0f;

	// パーティクル
	public GameObject mClearText;
	public ParticleSystem mClearTextApperEffect;
	public ParticleSystem mClearTextEffect;

	// オブジェクト
	public GameObject mClearBack;
	/// <summary>
	/// One counter per endless area. mAreaNo, set in OnEnable, picks the one used, so it must be a
	/// valid index into this array.
	/// </summary>
	public NumberSpriteManager[] mStageNum;

	// エリア番号
	int		mAreaNo;

	#region 星が集まるアクション処理
	public void OnEnable() {

		// 一旦クリアテキストを小さくしておく
		iTween.ScaleTo(mClearText.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 0,
		                                                  iTween.PARAM_LIST.Y, 0, 
		                                                  iTween.PARAM_LIST.TIME, 0));
		
		// クリアテキストを大きくする
		iTween.ScaleTo(mClearText.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 1,
		                                                     iTween.PARAM_LIST.Y, 1, 
		                                                     iTween.PARAM_LIST.TIME, CLEAR_TEXT_EXPAND_TIME));
		mClearTextApperEffect.Play();
		StartCoroutine( _ShowClearTextEffect( CLEAR_TEXT_EXPAND_TIME * 0.8f ) );

		// Must be set before ShowEndlessStageNum runs; its coroutines read it again when they
		// fire.
		mAreaNo = Scene_Main.GetEndlessAreaNum ();
		ShowEndlessStageNum ();

		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, true );
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );
		AdManager.Instance.ShowInterstitial( 1 );
	}

	public void ShowEndlessStageNum() {

		// ステージ数表示
		mStageNum[ mAreaNo ].SetNumber( Scene_Main.GetEndlessStageNum().ToString(),
                                      	3.0f, 
			                           	NumberSpriteManager.FONT_TYPE.MAX );
		// The counter is hidden through its alpha and reset to scale 1 at once. It then shrinks to
		// STAR_SCALE after 1.8 seconds with the defaults (0.3 + 1.0 + 0.5).
		mStageNum[ mAreaNo ].SetAlpha( 0 );
       	iTween.ScaleTo( mStageNum[ mAreaNo ].gameObject, iTween.Hash(iTween.PARAM_LIST.X, 1.0f,
                                                                    	iTween.PARAM_LIST.Y, 1.0f,
                                                                    	iTween.PARAM_LIST.TIME, 0.0f) );
        iTween.ScaleTo( mStageNum[ mAreaNo ].gameObject, iTween.Hash(iTween.PARAM_LIST.X, STAR_SCALE ,
                                                                     	iTween.PARAM_LIST.Y, STAR_SCALE,
                                                                     	iTween.PARAM_LIST.TIME, SCALE_TIME,
                                                                     	iTween.PARAM_LIST.DELAY, SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY,
                                                                     	iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear) );
        
        // The counter becomes visible as the shrink starts, and the background shakes SCALE_TIME
        // later, at 2.3 seconds by default.
        StartCoroutine( _ShowStageNum( SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY ) );
        StartCoroutine( _ShowStarEffect( SCALE_TIME + SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY ) );
	}

	// クリア演出
	public IEnumerator _ShowClearTextEffect( float _waitTime ) {
		yield return new WaitForSeconds( _waitTime );
		mClearTextEffect.Play( );
	}

	public IEnumerator _ShowStageNum( float _waitTime ) {
		yield return new WaitForSeconds( _waitTime );
		mStageNum[ mAreaNo ].SetAlpha( 1 );
	}

	public IEnumerator _ShowStarEffect( float _waitTime ) {
		yield return new WaitForSeconds( _waitTime );
		iTween.ShakePosition(mClearBack,iTween.Hash("amount",new Vector3(1,1,0)*SHAKE_POWER));
	}

	#endregion

	#region TitleButton
	public void ClickTitleButton() {
		
		// フェード中なら処理しない
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {return;}

		// タイトル画面へ切り替え
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT );
	}
	#endregion
	
	#region NextButton
	/// <summary>
	/// Loads the main scene again without setting Scene_Main.gsOmitStartDirectionFlg.
	/// </summary>
	public void ClickNextButton() {
		
		// フェード中なら処理しない
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {return;}

		// もう一度チャレンジ
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT );
	}
	#endregion
}

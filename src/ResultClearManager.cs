/*
 * Plays the stage-clear result. Enabling the object scales in the clear text and shows ads, then
 * SetClearRank animates one star per rank on a timeline of delays, saves the best rank and pays a
 * first-clear reward. Dialogs call back into this class by method name: the reward dialog's button
 * calls CloseDialog, which may then offer the review dialog, whose three buttons call ClickReview,
 * CloseReviewDialog or ClickReviewCancel. Each dialog shown swaps the bottom rectangle ad for the
 * bottom banner, and each close swaps them back. The next button opens the next area only when
 * enough stars have been collected.
 */
using System.Collections;
using UnityEngine;

public class ResultClearManager : MonoBehaviour {

	// メンバ
	public float SCALE_TIME = 0.5f;
	public float STAR_SCALE = 0.3f;
	/// <summary>
	/// Star delays are built from these values: star i starts at i * SCALE_DELAY +
	/// CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY, which gives 1.5, 1.8 and 2.1 seconds with the
	/// defaults.
	/// </summary>
	public float SCALE_DELAY = 0.3f;
	public float SHAKE_POWER = 5.0f;
	public float DIRECTION_DELAY = 0.5f;
	public float CLEAR_TEXT_EXPAND_TIME = 1.0f;

	// スプライト
	public tk2dSprite[] mRankSprite;

	// パーティクル
	public ParticleSystem[] mRankEffect;
	public ParticleSystem mClearTextApperEffect;
	public ParticleSystem mClearTextEffect; 

	// オブジェクト
	public GameObject[] mStarMoveAnchor;
	public GameObject mClearBack;
	public GameObject mClearText;

	// フラグ
	bool mFirstClearReward = false;


	#region 星が集まるアクション処理
	public void OnEnable() {

		// Scales the text from whatever size it was left at up to 1 over CLEAR_TEXT_EXPAND_TIME.
		iTween.ScaleTo(mClearText.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 1,
		                                                     iTween.PARAM_LIST.Y, 1, 
		                                                     iTween.PARAM_LIST.TIME, CLEAR_TEXT_EXPAND_TIME));

		mClearTextApperEffect.Play();
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.CLEAR_STAR );
		// The second text effect starts at 80% of the expand time, which is 0.8 seconds by
		// default.
		StartCoroutine( _ShowClearTextEffect( CLEAR_TEXT_EXPAND_TIME * 0.8f ) );

		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, true );
		AdManager.Instance.ShowRectangle( AdManager.BANNER_POS.BOTTOM, true );
		AdManager.Instance.ShowInterstitial( 1 );
        Debug.Log( "OnEnable" );
	}

	public void ClickReview()
	{
		GameSaveData.SendReview();

		// Pays 200 points before opening the store page; SendReview is called here and in
		// ClickReviewCancel, but not in CloseReviewDialog.
		GameSaveData.AddPuckPoint(200);
		Application.OpenURL( "market://details?id=jp.co.dravito.lormerio.strike_gate" );

		SingletonCustom<SceneManager>.Instance.CloseDialog();

		AdManager.Instance.ShowRectangle( AdManager.BANNER_POS.BOTTOM, true );
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, false );
	}

	/// <summary>
	/// Does what ClickReview does except for the point reward and the store page.
	/// </summary>
	public void ClickReviewCancel()
	{
		GameSaveData.SendReview();

		SingletonCustom<SceneManager>.Instance.CloseDialog();
		
		AdManager.Instance.ShowRectangle( AdManager.BANNER_POS.BOTTOM, true );
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, false );
	}
	
	/// <summary>
	/// Shows the first _rank stars. Each star scales up and moves in from its anchor after its
	/// delay, becomes opaque at that moment through _ShowStar, and gets its effect and shake
	/// SCALE_TIME later. For example, star 1 starts at 1.8 seconds and gets its effect at 2.3
	/// seconds with the defaults.
	/// </summary>
	public void SetClearRank( int _rank ) {

		// 星をそれぞれ処理
		for( int i = 0; i < mRankSprite.Length; i++ ) {

			// Stops at index _rank, so a rank of 0 or below shows no star, and a rank above the
			// sprite count shows every star.
			if( i > _rank -1) { break; } // 表示させたい星まで処理

			// 星を大きくする
			iTween.ScaleTo( mRankSprite[ i ].gameObject, iTween.Hash(iTween.PARAM_LIST.X, STAR_SCALE ,
			                                                      		iTween.PARAM_LIST.Y, STAR_SCALE,
			                                                     		iTween.PARAM_LIST.TIME, SCALE_TIME,
			                                                     		iTween.PARAM_LIST.DELAY, i * SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY,
			                                                     		iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear) );

			// 星の位置を移動する
			iTween.MoveFrom( mRankSprite[ i ].gameObject, iTween.Hash(iTween.PARAM_LIST.X, mStarMoveAnchor[ i ].transform.position.x,
			                                                      		iTween.PARAM_LIST.Y, mStarMoveAnchor[ i ].transform.position.y,
			                                                     		iTween.PARAM_LIST.TIME, SCALE_TIME,
			                                                     		iTween.PARAM_LIST.DELAY, i * SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY,
			                                                     		iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear) );
			StartCoroutine(_ShowStar(i,i * SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY));
            StartCoroutine( _ShowStarEffect( i, SCALE_TIME + i * SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY ) );
		}

		// 報酬獲得処理
        if( _rank > GameSaveData.LoadStageData( Main3DObjectManger.GetSelectAreaNo(), Main3DObjectManger.GetSelectMapNo() ) ) {
			// The outer test passed, so the new rank beats the saved one. A saved value below zero
			// also marks a first clear, and only that case pays the 10-point reward.
			if (GameSaveData.LoadStageData (Main3DObjectManger.GetSelectAreaNo(),
			                                Main3DObjectManger.GetSelectMapNo ()) < 0) {
			if( Define.IsEnglishLanguage() ) {
				SingletonCustom<SceneManager>.Instance.CreateDialog( "As a reward of" + System.Environment.NewLine + "the first success," + System.Environment.NewLine + "I got 10SP.",
				                                                    new GameObject[]{this.gameObject},
				                                                    new string[]{"CloseDialog"},
				                                                    new string[]{"btn_yes"},
				                                                    false); 
			} else {
				SingletonCustom<SceneManager>.Instance.CreateDialog( "初回クリア報酬として。" + System.Environment.NewLine + "10SPを獲得しました",
				                                                    new GameObject[]{this.gameObject},
				                                                    new string[]{"CloseDialog"},
				                                                    new string[]{"btn_yes"},
				                                                    false); 
			}

			SingletonCustom<SceneManager>.Instance.CloseButtonGuard();

			// While a dialog is up, the bottom rectangle ad is hidden and the bottom banner is
			// shown; closing reverses this.
			AdManager.Instance.ShowRectangle( AdManager.BANNER_POS.BOTTOM, false );
			AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );

			GameSaveData.AddPuckPoint(10);
			// Delays the review offer: it comes from CloseDialog once this dialog's button is
			// pressed.
			mFirstClearReward = true;
			}
			// The stored rank is capped at 3, so a rank of 5 is saved as 3. A rank no higher than
			// the saved one never reaches this line, so a replay cannot lower it.
			GameSaveData.SaveMapData( Main3DObjectManger.GetSelectAreaNo(), Main3DObjectManger.GetSelectMapNo(), ( _rank > 3 ) ? 3 : _rank );
			GameSaveData.CheckTorophyTotalStar();
		}

		// With no first-clear dialog, the review offer is made at once.
		if( !mFirstClearReward ) {
			ShowReviewDialog();
		}
	}

	/// <summary>
	/// The callback named in the first-clear dialog; it closes that dialog and then makes the
	/// review offer.
	/// </summary>
	public void CloseDialog()
	{
		SingletonCustom<SceneManager>.Instance.CloseDialog();

		ShowReviewDialog();
	}

	/// <summary>
	/// The "later" button closes the dialog without calling SendReview, unlike the other two review
	/// buttons.
	/// </summary>
	public void CloseReviewDialog()
	{
		SingletonCustom<SceneManager>.Instance.CloseDialog();

		AdManager.Instance.ShowRectangle( AdManager.BANNER_POS.BOTTOM, true );
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, false );
	}

	void ShowReviewDialog()
	{
		// Random.Range with int bounds never returns 100, so only the values 0 to 40 pass. That
		// gives a 41 in 100 chance on each call, and no offer once IsSendReview is true.
		if (!GameSaveData.IsSendReview () && Random.Range (0, 100) <= 40) {

			if( Define.IsEnglishLanguage() ) {
				SingletonCustom<SceneManager>.Instance.CreateDialog( "Thank you for playing." + System.Environment.NewLine + 
				                                                    "Please take a moment" + System.Environment.NewLine +
				                                                    "to write us a review." + System.Environment.NewLine +
				                                                     "You can earn 200SP.",
				                                                    new GameObject[]{this.gameObject,this.gameObject,this.gameObject},
				                                                    new string[]{"ClickReview","CloseReviewDialog","ClickReviewCancel"},
				                                                    new string[]{"btn_yes","btn_later","btn_no"},
				                                                    false, 5.5f);
			} else {
				SingletonCustom<SceneManager>.Instance.CreateDialog( "プレイ頂きありがとうございます。" + System.Environment.NewLine + 
				                                                    "よろしければアプリの" + System.Environment.NewLine +
				                                                    "評価をお願いします。" + System.Environment.NewLine +
				                                                    "今評価すると200SP獲得できます。",
				                                                    new GameObject[]{this.gameObject,this.gameObject,this.gameObject},
				                                                    new string[]{"ClickReview","CloseReviewDialog","ClickReviewCancel"},
				                                                    new string[]{"btn_yes","btn_later","btn_no"},
				                                                    false, 4.5f);
			}

			SingletonCustom<SceneManager>.Instance.CloseButtonGuard();
			AdManager.Instance.ShowRectangle( AdManager.BANNER_POS.BOTTOM, false );
			AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );
		} else {
			// When no review dialog appears, the ads switch straight to the layout used when no
			// dialog is open.
			AdManager.Instance.ShowRectangle( AdManager.BANNER_POS.BOTTOM, true );
			AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, false );
		}
	}

	// クリア演出
	public IEnumerator _ShowClearTextEffect( float _waitTime ) {
		yield return new WaitForSeconds( _waitTime );
		mClearTextEffect.Play( );
	}
	public IEnumerator _ShowStar( int _no, float _waitTime ) {
		yield return new WaitForSeconds( _waitTime );
		// Only the alpha changes: the star keeps its color and becomes fully opaque just as its
		// scale and move tweens begin.
		mRankSprite[ _no ].color = new Color( mRankSprite[ _no ].color.r, mRankSprite[ _no ].color.g, mRankSprite[ _no ].color.b, 1.0f );
	}

	public IEnumerator _ShowStarEffect( int _no, float _waitTime ) {
		yield return new WaitForSeconds( _waitTime );
		mRankEffect[ _no ].Play();
		if( _no > 0 ) {
			// When a star lands, the star before it is reparented under mClearBack, so it moves
			// with the shake below. The last star shown is never reparented by this method.
			mRankSprite[ _no -1 ].transform.parent = mClearBack.transform;
		}
		iTween.ShakePosition(mClearBack,iTween.Hash("amount",new Vector3(1,1,0)*SHAKE_POWER));
        // Stars 0 to 2 each get their own sound; higher indices get only the shake sound.
        switch( _no ) {
            case 0:
                SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.STAR_GET_01 );
                break;
            case 1:
                SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.STAR_GET_02 );
                break;
            case 2:
                SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.STAR_GET_03 );
                break;
        }
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.SHAKE );
	}
	#endregion

	#region StageSelectButton
	/// <summary>
	/// Unlike the pause menu's version, this plays no button sound.
	/// </summary>
	public void ClickSteseleButton() {

		// フェード中なら処理しない
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {return;}

		// ステージ選択シーンへ変更
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.STAGE_SELECT, LoadingManager.FADE_TYPE.OUT );
	}
	#endregion

	#region NextButton
	public void ClickNextButton() {

		// フェード中なら処理しない
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {return;}
		// Set before any branch, so every path below leaves it set, including the paths that go
		// back to stage select.
		Scene_Main.gsOmitStartDirectionFlg = true;
		// The last stage of the last area has no next stage, so play goes back to stage select.
		if( Main3DObjectManger.GetSelectAreaNo() >= Define.AREA_NUM - 1 && 
			Main3DObjectManger.GetSelectMapNo() >= Define.STAGE_NUM - 1 ) {
			SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.STAGE_SELECT, LoadingManager.FADE_TYPE.OUT );
			return;
		} 

		// At an area's last stage, the next area opens only when the saved stars of that area's
		// stages add up to at least NEXT_OPEN_NEED_STAR.
		if( Main3DObjectManger.GetSelectMapNo() >= Define.STAGE_NUM - 1 ) {
				int sum = 0;
				for( int i = 0; i < Define.STAGE_NUM; i++ ) {
					sum += GameSaveData.LoadStageData( Main3DObjectManger.GetSelectAreaNo(), i );
				}

				if( sum >= Define.NEXT_OPEN_NEED_STAR ) {
					Main3DObjectManger.SetSelectAreaNo( Main3DObjectManger.GetSelectAreaNo() + 1 );
					Main3DObjectManger.SetSelectMapNo( 0 );
				} else {
					// Otherwise the next area number is saved under the stage select preference
					// key before going to stage select.
					PlayerPrefs.SetInt( Scene_StageSelect.PREF_PLAY_AREA_NO, Main3DObjectManger.GetSelectAreaNo() + 1 );
					PlayerPrefs.Save();
					SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.STAGE_SELECT, LoadingManager.FADE_TYPE.OUT );
					return;
                }
        } else {
			// Within an area, the next stage is the following map index in the same area.
			Main3DObjectManger.SetSelectMapNo( Main3DObjectManger.GetSelectMapNo() + 1 );
        }
        SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT );
    }
    #endregion

    #region RetryButton
    public void ClickRetryButton() {

		// フェード中なら処理しない
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {return;}

		// もう一度チャレンジなのでメインシーンへ切り替え
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT );
		Scene_Main.gsOmitStartDirectionFlg = true;
	}
	#endregion
}

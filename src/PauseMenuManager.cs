/*
 * Handles the pause menu's buttons. Each click is ignored while SceneManager reports a fade;
 * otherwise it plays the button sound and then changes scene, resumes play through the base class
 * pause flag, toggles sound, or opens help. Resume matches the sound button to the SE flag and
 * shows both banners, and ClickResumeButton later hides the bottom one again. mFirstEndlessHelpFlg
 * links FirstShowEndlessHelp to the next ClickEndlessHelp, so the automatic first showing of the
 * endless help does not lead on to the general help.
 */
using UnityEngine;

public class PauseMenuManager : StateBaseClass {

	// Buttonの宣言
	public tk2dButtonController mSoundButton;
	/// <summary>
	/// Shows the saved endless clear count; SetEndlessStageData fills it.
	/// </summary>
	public NumberSpriteManager	mEndlessStageMax;
	public NumberSpriteManager	mEndlessStageNum;
	[SerializeField] GameObject[]	mEndlessHelp;
	/// <summary>
	/// FirstShowEndlessHelp sets this and the next ClickEndlessHelp clears it, so only that one
	/// dismissal skips opening the general help.
	/// </summary>
	bool	mFirstEndlessHelpFlg = false;

	// 再開時の処理を上書き
	public override void Resume () {

		// SEフラグに応じてサウンドボタンの表示を変更
		if (!SingletonCustom<AudioManager>.Instance.GetSeFlg()) {
			// The sound button follows the SE flag alone, because ClickSoundButton flips the BGM
			// and SE flags together.
			mSoundButton.TextureName = "btn_sound_off";
			SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM );
		} else {
			mSoundButton.TextureName = "btn_sound_on";
		}

		// SE再生
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK );
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, true );
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );
	}

	public void SetEndlessStageData() {

		mEndlessStageMax.SetNumber(GameSaveData.LoadEndlessClearData().ToString(),0.35f,NumberSpriteManager.FONT_TYPE.MAX);
		// One is added before display, so a saved 4 is shown as 5; both counters are drawn at
		// scale 0.35.
		mEndlessStageNum.SetNumber((GameSaveData.LoadEndlessNowData()+1).ToString(),0.35f,NumberSpriteManager.FONT_TYPE.MAX);
	}

	// Buttonが押された時処理
	#region StageSelectButton
	public void ClickSteseleButton() {

		// フェード中なら処理しない
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {return;}

		// SE再生
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK );

		// シーンをステージ選択へ変更
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.STAGE_SELECT, LoadingManager.FADE_TYPE.OUT );
	}
	#endregion

	#region ResumeButton
	public void ClickResumeButton() {

		// フェード中なら処理しない
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {return;}

		// SE再生
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK );

		// メインを非表示にする
		gameObject.SetActive( false );

		// ゲームを再開させる
		SetPauseFlg( PAUSE_LEVEL.NONE );
		// Only the bottom banner is hidden when play resumes, so the top banner shown by Resume
		// stays up.
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, false );
	}
	#endregion

	#region RetryButton
	public void ClickRetryButton() {

		// フェード中なら処理しない
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {return;}

		// SE再生
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK );

		// もう一度チャレンジするのでメインシーンへ
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT );
		// This static flag is left set for the reloaded main scene, as the retry and next buttons
		// of ResultClearManager also do.
		Scene_Main.gsOmitStartDirectionFlg = true;
	}
	#endregion

	#region HelpButton
	public void ClickHelpButton() {

		// フェード中なら処理しない
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {return;}

        // SE再生
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK );

		// ヘルプ表示
		if( IsEndlessFlg() ) {
			// Index 0 is the English panel and index 1 the other language, so mEndlessHelp needs
			// two entries. Every endless help method makes the same choice, so they always act on
			// the same panel.
			mEndlessHelp[ Define.IsEnglishLanguage() ? 0 : 1 ].SetActive( true );
		} else {
			SingletonCustom<Scene_Help>.Instance.ShowHelp();
		}
	}
	#endregion

	#region SoundButton
	public void ClickSoundButton() {

		// フェード中なら処理しない
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {return;}

		// BGM・SEのフラグを反転
		SingletonCustom<AudioManager>.Instance.ReverseBgmFlg();
		// Both flags flip together, so if they start out equal they stay equal, and the SE flag
		// alone decides the branch below.
		SingletonCustom<AudioManager>.Instance.ReverseSeFlg();

		// BGMフラグに応じてボタンと再生状態を変更
		if (!SingletonCustom<AudioManager>.Instance.GetSeFlg()) {
			mSoundButton.TextureName = "btn_sound_off";
			SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM );
		} else {
			mSoundButton.TextureName = "btn_sound_on";
            // Turning sound back on restarts the track for the current mode: the endless track, or
            // the track for area 0, 1 or 2. Any other area number plays nothing.
            if( Scene_Main.mEndlessFlg ) {
                SingletonCustom<AudioManager>.Instance.BgmPlay( AudioManager.BGM_INDEX.ENDLESS, true, 0, Define.BGM_VOLUME );
            } else {
                switch( Main3DObjectManger.GetSelectAreaNo() ) {
                    case 0:
                        SingletonCustom<AudioManager>.Instance.BgmPlay( AudioManager.BGM_INDEX.MAIN_00, true, 0, Define.BGM_VOLUME );
                        break;
                    case 1:
                        SingletonCustom<AudioManager>.Instance.BgmPlay( AudioManager.BGM_INDEX.MAIN_01, true, 0, Define.BGM_VOLUME );
                        break;
                    case 2:
                        SingletonCustom<AudioManager>.Instance.BgmPlay( AudioManager.BGM_INDEX.MAIN_02, true, 0, Define.BGM_VOLUME );
                        break;
                }
            }
		}

		// SE再生
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK );
	}
	#endregion

   #region TitleButton
     public void ClickTitleButton()
    {

        // フェード中なら処理しない
        if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) { return; }

        // SE再生
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK );

        // タイトルシーンへ切り替え
        SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT );
    }
    #endregion

	#region EndlessHelp
	/// <summary>
	/// Shows the endless help for the current language and records in save data that it was shown.
	/// It also marks this as the automatic showing, so the next ClickEndlessHelp does not open the
	/// general help.
	/// </summary>
	public void FirstShowEndlessHelp() {
		mEndlessHelp[ Define.IsEnglishLanguage() ? 0 : 1 ].SetActive( true );
		GameSaveData.ShowEndlessHelp();
		mFirstEndlessHelpFlg = true;
	}
	public void ClickEndlessHelp() {

		// フェード中なら処理しない
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {return;}

		mEndlessHelp[ Define.IsEnglishLanguage() ? 0 : 1 ].SetActive( false );

		// A panel opened from ClickHelpButton goes on to the general help when it is dismissed
		// here; the automatic first showing does not.
		if( !mFirstEndlessHelpFlg ) {
			SingletonCustom<Scene_Help>.Instance.ShowHelp();
		}
		mFirstEndlessHelpFlg = false;

        // SE再生
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK );
	}
	/// <summary>
	/// Hides the endless help without opening the general help and without changing
	/// mFirstEndlessHelpFlg.
	/// </summary>
	public void ClickCloseEndlessHelpc() {

		// フェード中なら処理しない
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) {return;}

		mEndlessHelp[ Define.IsEnglishLanguage() ? 0 : 1 ].SetActive( false );

        // SE再生
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK );
	}

	public bool IsShowEndlessHelp() {
		return mEndlessHelp[ Define.IsEnglishLanguage() ? 0 : 1 ].activeSelf;
	}
	#endregion

	public bool IsEndlessFlg() {
		// Only a stored 1 counts as endless; a missing key reads as 0 and gives false.
		return (PlayerPrefs.GetInt("ENDLESS_STAGE_FLG",0)==1);
	}
}

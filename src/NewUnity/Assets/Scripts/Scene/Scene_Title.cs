/*
 * Runs the title screen: a timed intro animation, then buttons for starting the game, music and
 * sound, help, sharing and leaderboards. Init records where the logo letters, gate, ice effect and
 * pucks are placed in the scene. Each Resume snaps those objects back to their start points and
 * schedules the whole intro at once with delayed iTween calls and coroutines. The shared field
 * mDelayTime carries the running timeline from TitleLogoAnimation into PackAnimation, so the pucks
 * move only after the logo is done. The inherited state machine then steps through login and
 * banner refresh, and the Click handlers ignore input while the scene manager is fading.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using System;

public class Scene_Title : StateBaseClass
{
    //初期位置
    public GameObject mBluePack;
    /// <summary>
    /// Start point of the blue puck. PackAnimationReset snaps the puck here and PackAnimation moves
    /// it back to its placed position.
    /// </summary>
    public GameObject mBluePackMoveAnchor;
    public GameObject mRedPack1;
    public GameObject mRedPack1MoveAnchor;
    /// <summary>
    /// Second target for the first red puck, used after the second red puck strikes it.
    /// </summary>
    public GameObject mRedPack1MoveAnchor2;
    public GameObject mRedPack2;
    public GameObject mRedPack2MoveAnchor;
    /// <summary>
    /// Positions captured once in Init from the scene layout. PackAnimation uses them as the
    /// targets the pucks slide back to.
    /// </summary>
    private Vector3 mBluePackDefPos;
    private Vector3 mRed1PackDefPos;
    private Vector3 mRed2PackDefPos;
    public GameObject mBlueLight;
    public GameObject mRedLight;

    public float START_DELAY;
    public float TITLE_LOGO_ANI_DELAY = 1.0f;	//タイトルロゴ開始待機時間
    public float TITLE_STRIKE_ANI_TIME = 1.0f;	//Strike移動時間
    public float TITLE_STRIKE_ANI2_TIME = 1.0f;	//Gate移動時間
    public float TITLE_ANI_INTERVAL_TIME = 1.0f;//STRIKEアニメ開始->Gate移動開始時間
    public float TITLE_STRIKE_ANI_INTERVAL = 0.1f;//Strike文字感覚
    public float TITLE_GATE_ANI_TIME = 1.0f;//Gate移動時間

    /// <summary>
    /// X offset added to each letter's placed x by TITLE_MOVE_ANCHOR's reset, so every letter
    /// starts shifted by the same amount and slides back.
    /// </summary>
    public float TITLE_MOVE_ANCHOR;
    public float TITLE_ICE_ANI_DELAY = 1.0f;	//アイス開始待機時間
    public float TITLE_ICE_ANI_TIME = 1.0f;		//アイス移動時間

    public float CLASH_FIRST_TIME;
    public float CLASH_SECOND_TIME;
    public float LIGHT_TIME;
    /// <summary>
    /// Scales a move time to get the moment of impact inside it. With CLASH_FIRST_TIME 0.5 and
    /// DELAY_MAG 0.8, the first crash sound and flash fire 0.4 s after the pucks start.
    /// </summary>
    public float DELAY_MAG;

    public tk2dSpriteController[] mTitleStrike; //タイトルロゴstrike
    public tk2dSpriteController mTitleGate;     //タイトルロゴgate
    public tk2dSpriteController mIceBlock;      //タイトルロゴ氷

    public ParticleSystem mIceBlockEffect;      //アイスエフェクト
    private Vector3 mIceBlockEffectDefPos;
    public ParticleSystem mIceBlockCreateEffect;//タイトル演出
    /// <summary>
    /// Copy of the named iTweenPath with every z replaced by the ice effect's z.
    /// </summary>
    Vector3[] mAnimationPath;

    public GameObject mTitleStrikeMoveAnchor;   //Title文字列移動地点
    public GameObject mTitleGateMoveAnchor;     //タイトル文字(Gate)移動地点
    private Vector3[] mTitleStrikeDefPos;       //初期位置
    private Vector3 mTitleGateDefPos;           //初期位置
    public ParticleSystem[] mTitleLogoEffect;   //タイトルロゴエフェクト

    /// <summary>
    /// Running timeline in seconds. TitleLogoAnimation assigns it and adds to it; PackAnimation
    /// reads the total as its start delay.
    /// </summary>
    private float mDelayTime;

    public NumberSpriteManager mEndlessData;
    /// <summary>
    /// Set after the first login step. Later Resumes skip StateGameCenterLogIn.
    /// </summary>
    private bool mStartFlg;

    public GameObject mGooglePlusButton;

    public tk2dButtonController mSoundButton;

    /// <summary>
    /// Must run before Resume, because both reset methods and the animations read the positions
    /// saved here.
    /// </summary>
    public override void Init()
    {
        mBluePackDefPos = mBluePack.transform.position;
        mRed1PackDefPos = mRedPack1.transform.position;
        mRed2PackDefPos = mRedPack2.transform.position;
        

        // One saved position per letter, index-matched to mTitleStrike.
        mTitleStrikeDefPos = new Vector3[mTitleStrike.Length];

        for (int i = 0; i < mTitleStrike.Length; i++)
        {
            mTitleStrikeDefPos[i] = mTitleStrike[i].transform.position;
        }

        mTitleGateDefPos = mTitleGate.transform.position;
        mIceBlockEffectDefPos = mIceBlockEffect.transform.position;

        // On Android the button is hidden, so ClickGooglePlusButton can only be reached on other
        // platforms.
        if (Application.platform == RuntimePlatform.Android)
        {
            mGooglePlusButton.SetActive( false );
        }
    }

    /// <summary>
    /// Called each time the title screen is shown. The reset methods must run before
    /// StateStartAnimation schedules tweens from those start points.
    /// </summary>
    public override void Resume()
    {
        // The button image and the title music follow the sound-effect flag, not a separate music
        // flag.
        if (!SingletonCustom<AudioManager>.Instance.GetSeFlg())
        {
            mSoundButton.TextureName = "btn_sound_off";
            SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
        }
        else
        {
            mSoundButton.TextureName = "btn_sound_on";
            SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
            SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.TITLE, true, 0.0f, Define.BGM_VOLUME);
        }

        // Zero-time tweens snap the logo and pucks to their start poses before the intro is
        // scheduled.
        TitleLogoAnimationReset();
        PackAnimationReset();

        mDelayTime = 0;

        // Shows the saved endless clear count as text on the number sprites.
        mEndlessData.SetNumber( GameSaveData.LoadEndlessClearData().ToString(), -1, NumberSpriteManager.FONT_TYPE.MAX );

        // Stopping and clearing the particle systems removes any particles left from an earlier
        // showing. Coroutines replay them later at their scheduled times.
        mIceBlockEffect.Stop();
        mIceBlockEffect.Clear();

        mIceBlockCreateEffect.Stop();
        mIceBlockCreateEffect.Clear();

        for (int i = 0; i < mTitleLogoEffect.Length; i++)
        {
            mTitleLogoEffect[i].Stop();
            mTitleLogoEffect[i].Clear();
        }

        AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, false );
        AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );

        // Starts the intro as the first state.
        SetState(StateStartAnimation, true);
    }

    public void Start()
    {
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
    }

    /// <summary>
    /// The logo call must come first, because it leaves in mDelayTime the end time that
    /// PackAnimation uses as its start delay.
    /// </summary>
    public void StateStartAnimation()
    {
        TitleLogoAnimation();
        PackAnimation();
        // Only the first pass after loading goes through the login state. Later passes go straight
        // to the banner refresh.
        if( !mStartFlg )
        {
            SetState(StateGameCenterLogIn, true);
        }
        else
        {
            SetState(StateRefrashBanner, true);
            mIntervalTime = 0.5f;
        }
        
    }

    void StateGameCenterLogIn()
    {
        SetState(StateRefrashBanner, true);

        // The connect call and the first-start record happen once per save data. mIntervalTime is
        // set to 0.5 only on this branch.
        if (GameSaveData.IsFirstStarting())
        {
            GoogleManager.instance.Connect();
            GameSaveData.FirstStarting();
            mIntervalTime = 0.5f;
        }

        AdManager.Instance.FelloActive( false );
        mStartFlg = true;
    }

    /// <summary>
    /// Reapplies the banner layout, then SetState(null) ends the state chain until the next Resume.
    /// </summary>
    void StateRefrashBanner()
    {
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
        SetState(null, true);
    }

    /// <summary>
    /// Puts the logo in its pre-intro pose. The letters are shifted by TITLE_MOVE_ANCHOR, the gate
    /// is back at its placed x, the ice block is scaled to zero, and the ice effect is at its
    /// placed x and y. TIME 0 makes each move immediate.
    /// </summary>
    void TitleLogoAnimationReset()
    {
        for (int i = 0; i < mTitleStrike.Length; i++)
        {
            iTween.MoveTo(mTitleStrike[i].gameObject, iTween.Hash(iTween.PARAM_LIST.X, mTitleStrikeDefPos[i].x + TITLE_MOVE_ANCHOR, iTween.PARAM_LIST.TIME, 0));
        }

        iTween.MoveTo(mTitleGate.gameObject, iTween.Hash(iTween.PARAM_LIST.X, mTitleGateDefPos.x, iTween.PARAM_LIST.TIME, 0));

        iTween.ScaleTo(mIceBlock.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 0, iTween.PARAM_LIST.Y, 0, iTween.PARAM_LIST.TIME, 0));

        iTween.MoveTo(mIceBlockEffect.gameObject, iTween.Hash(iTween.PARAM_LIST.X, mIceBlockEffectDefPos.x, iTween.PARAM_LIST.Y, mIceBlockEffectDefPos.y, iTween.PARAM_LIST.TIME, 0));
    }

    void TitleLogoAnimation()
    {

        for (int i = 0; i < mTitleStrike.Length; i++)
        {
            // Letters are staggered by index. With delay 1.0 and interval 0.1, letter 0 starts at
            // 1.0 s, letter 1 at 1.1 s, and so on, each taking TITLE_STRIKE_ANI_TIME.
            iTween.MoveTo(mTitleStrike[i].gameObject, iTween.Hash(iTween.PARAM_LIST.X, mTitleStrikeDefPos[i].x, iTween.PARAM_LIST.TIME, TITLE_STRIKE_ANI_TIME, iTween.PARAM_LIST.DELAY, TITLE_LOGO_ANI_DELAY + (i * TITLE_STRIKE_ANI_INTERVAL), iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutSine));
        }
        // Gate start time. With all timings at 1.0, an interval of 0.1 and six letters, this is 1
        // + 1 + 1 + 0.6 = 3.6 s. The last letter finishes at 2.5 s.
        mDelayTime = TITLE_ANI_INTERVAL_TIME + TITLE_STRIKE_ANI_TIME + TITLE_LOGO_ANI_DELAY + (mTitleStrike.Length * TITLE_STRIKE_ANI_INTERVAL);

        iTween.MoveTo(mTitleGate.gameObject, iTween.Hash(iTween.PARAM_LIST.X, mTitleGateMoveAnchor.transform.position.x, iTween.PARAM_LIST.Y, mTitleGateMoveAnchor.transform.position.y, iTween.PARAM_LIST.TIME, TITLE_GATE_ANI_TIME, iTween.PARAM_LIST.DELAY, mDelayTime));

        // iTween delays do not apply to ParticleSystem playback, so each effect is started by a
        // coroutine that waits the same delay.
        for (int i = 0; i < mTitleLogoEffect.Length; i++)
        {
            StartCoroutine(_EffectPlay(mTitleLogoEffect[i], mDelayTime));
        }

        mAnimationPath = iTweenPath.GetPath("Title_7");
        for (int i = 0; i < mAnimationPath.Length; i++)
        {
            // Every path point gets the effect's current z, so the motion follows the path only in
            // x and y.
            mAnimationPath[i].z = mIceBlockEffect.transform.position.z;
        }
        // The path move lasts TITLE_ICE_ANI_DELAY seconds. The ice block growth is then delayed by
        // that same amount, so it starts when the effect reaches the end of the path.
        iTween.MoveTo(mIceBlockEffect.gameObject, iTween.Hash(iTween.PARAM_LIST.PATH, mAnimationPath, iTween.PARAM_LIST.TIME, TITLE_ICE_ANI_DELAY, iTween.PARAM_LIST.DELAY, mDelayTime));
        StartCoroutine(_EffectPlay(mIceBlockEffect, mDelayTime));

        // Continuing the six-letter example, 3.6 + 1.0 = 4.6 s is when the ice block grows, its
        // effect plays and its sound starts.
        mDelayTime += TITLE_ICE_ANI_DELAY;
        iTween.ScaleTo(mIceBlock.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 1.0f, iTween.PARAM_LIST.Y, 1.0f, iTween.PARAM_LIST.TIME, TITLE_ICE_ANI_TIME, iTween.PARAM_LIST.DELAY, mDelayTime, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutExpo));
        StartCoroutine(_EffectPlay(mIceBlockCreateEffect, mDelayTime));
        StartCoroutine(_SePlayIceBlockCreateEffect(mDelayTime));

        // End of the logo intro: 4.6 + 1.0 = 5.6 s in the example. PackAnimation starts the pucks
        // from here.
        mDelayTime += TITLE_ICE_ANI_TIME;

    }

    /// <summary>
    /// Waits the given number of seconds, then plays the effect. Several copies run in parallel,
    /// one per scheduled effect.
    /// </summary>
    IEnumerator _EffectPlay(ParticleSystem _effect, float _watiTime)
    {
        yield return new WaitForSeconds(_watiTime);

        _effect.Play();
    }

    IEnumerator _SePlayIceBlockCreateEffect(float _watiTime)
    {
        yield return new WaitForSeconds(_watiTime);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.TITLE_LOGO, false, 0.0f, 0.5f);
    }

    /// <summary>
    /// Lights go to scale zero, and each puck moves to its MoveAnchor start point, the mirror image
    /// of the targets in PackAnimation.
    /// </summary>
    void PackAnimationReset()
    {
        iTween.ScaleTo(mBlueLight, iTween.Hash(iTween.PARAM_LIST.X, 0, iTween.PARAM_LIST.Y, 0, iTween.PARAM_LIST.TIME, 0));
        iTween.ScaleTo(mRedLight, iTween.Hash(iTween.PARAM_LIST.X, 0, iTween.PARAM_LIST.Y, 0, iTween.PARAM_LIST.TIME, 0));

        iTween.MoveTo(mBluePack, iTween.Hash(iTween.PARAM_LIST.X, mBluePackMoveAnchor.transform.position.x, iTween.PARAM_LIST.Y, mBluePackMoveAnchor.transform.position.y, iTween.PARAM_LIST.TIME, 0));
        iTween.MoveTo(mRedPack1, iTween.Hash(iTween.PARAM_LIST.X, mRedPack1MoveAnchor.transform.position.x, iTween.PARAM_LIST.Y, mRedPack1MoveAnchor.transform.position.y, iTween.PARAM_LIST.TIME, 0));
        iTween.MoveTo(mRedPack2, iTween.Hash(iTween.PARAM_LIST.X, mRedPack2MoveAnchor.transform.position.x, iTween.PARAM_LIST.Y, mRedPack2MoveAnchor.transform.position.y, iTween.PARAM_LIST.TIME, 0));
    }
    /// <summary>
    /// Two impacts are built from mDelayTime (D). First, the blue puck and the first red puck slide
    /// home over CLASH_FIRST_TIME (F). Their sound and blue flash come at F*DELAY_MAG + D, and the
    /// flash grows for LIGHT_TIME then shrinks. Second, the second red puck starts at F + D, and
    /// its impact is at F + CLASH_SECOND_TIME*DELAY_MAG + D. There the first red puck is pushed to
    /// MoveAnchor2, with the second crash sound and the red flash.
    /// </summary>
    void PackAnimation()
    {
        iTween.MoveTo(mBluePack, iTween.Hash(iTween.PARAM_LIST.X, mBluePackDefPos.x, iTween.PARAM_LIST.Y, mBluePackDefPos.y, iTween.PARAM_LIST.TIME, CLASH_FIRST_TIME, iTween.PARAM_LIST.DELAY, mDelayTime, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
        iTween.MoveTo(mRedPack1, iTween.Hash(iTween.PARAM_LIST.X, mRed1PackDefPos.x, iTween.PARAM_LIST.Y, mRed1PackDefPos.y, iTween.PARAM_LIST.TIME, CLASH_FIRST_TIME, iTween.PARAM_LIST.DELAY, mDelayTime, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));

        
        StartCoroutine(_SePlay(AudioManager.SE_INDEX.PACK_CRASH, CLASH_FIRST_TIME * DELAY_MAG + mDelayTime));

        iTween.ScaleTo(mBlueLight, iTween.Hash(iTween.PARAM_LIST.X, 1, iTween.PARAM_LIST.Y, 1, iTween.PARAM_LIST.TIME, LIGHT_TIME, iTween.PARAM_LIST.DELAY, CLASH_FIRST_TIME * DELAY_MAG + mDelayTime, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic));
        // The shrink tween is delayed by LIGHT_TIME more than the grow tween, so it begins as the
        // grow ends.
        iTween.ScaleTo(mBlueLight, iTween.Hash(iTween.PARAM_LIST.X, 0, iTween.PARAM_LIST.Y, 0, iTween.PARAM_LIST.TIME, LIGHT_TIME, iTween.PARAM_LIST.DELAY, CLASH_FIRST_TIME * DELAY_MAG + LIGHT_TIME + mDelayTime, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInCubic));

        iTween.MoveTo(mRedPack2, iTween.Hash(iTween.PARAM_LIST.X, mRed2PackDefPos.x, iTween.PARAM_LIST.Y, mRed2PackDefPos.y, iTween.PARAM_LIST.TIME, CLASH_SECOND_TIME, iTween.PARAM_LIST.DELAY, CLASH_FIRST_TIME + mDelayTime, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
        iTween.MoveTo(mRedPack1, iTween.Hash(iTween.PARAM_LIST.X, mRedPack1MoveAnchor2.transform.position.x, iTween.PARAM_LIST.Y, mRedPack1MoveAnchor2.transform.position.y, iTween.PARAM_LIST.TIME, CLASH_FIRST_TIME, iTween.PARAM_LIST.DELAY, CLASH_FIRST_TIME + CLASH_SECOND_TIME * DELAY_MAG + mDelayTime, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCirc));

        StartCoroutine(_SePlay(AudioManager.SE_INDEX.PACK_CRASH, CLASH_FIRST_TIME + CLASH_SECOND_TIME * DELAY_MAG + mDelayTime));

        iTween.ScaleTo(mRedLight, iTween.Hash(iTween.PARAM_LIST.X, 1, iTween.PARAM_LIST.Y, 1, iTween.PARAM_LIST.TIME, LIGHT_TIME, iTween.PARAM_LIST.DELAY, CLASH_FIRST_TIME + CLASH_SECOND_TIME * DELAY_MAG + mDelayTime, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic));
        iTween.ScaleTo(mRedLight, iTween.Hash(iTween.PARAM_LIST.X, 0, iTween.PARAM_LIST.Y, 0, iTween.PARAM_LIST.TIME, LIGHT_TIME, iTween.PARAM_LIST.DELAY, CLASH_FIRST_TIME + CLASH_SECOND_TIME * DELAY_MAG + LIGHT_TIME + mDelayTime, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInCubic));
    }

    public IEnumerator _SePlay(AudioManager.SE_INDEX _index, float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);
        SingletonCustom<AudioManager>.Instance.SePlay(_index, false, 0.0f, 1.0f);
    }

    /// <summary>
    /// Every button handler returns early while the scene manager reports a fade, so presses during
    /// a scene change do nothing.
    /// </summary>
    public void ClickStartButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;
        // Clears the endless-mode flag and the current endless progress, and tells puck select it
        // was entered for stage play.
        PlayerPrefs.SetInt("ENDLESS_STAGE_FLG", 0);
        GameSaveData.SaveEndlessNowData(0);
        Scene_PuckSelect.SetSceneType(Scene_PuckSelect.SCENE_TYPE.STAGE_SELECT);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f);
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.STAGE_SELECT, LoadingManager.FADE_TYPE.OUT);
        
    }

    public void ClickEndlessButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;
        // Requests the fade to puck select, then sets the endless flag to 1, resets the current
        // endless data and marks puck select as entered for endless mode.
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.PUCK_SELECT, LoadingManager.FADE_TYPE.OUT);
        PlayerPrefs.SetInt("ENDLESS_STAGE_FLG", 1);
        Scene_Main.SetEndlessStartFlg( false );
        GameSaveData.SaveEndlessNowData( 0 );
        Scene_PuckSelect.SetSceneType(Scene_PuckSelect.SCENE_TYPE.ENDLESS);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f);
    }


    public void ClickHelpButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f);
        SingletonCustom<Scene_Help>.Instance.ShowHelp();
    }

    public void ClickSoundButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;
        // Music and sound effects are inverted together. The button image and music then follow
        // the new sound-effect flag.
        SingletonCustom<AudioManager>.Instance.ReverseBgmFlg();
        SingletonCustom<AudioManager>.Instance.ReverseSeFlg();

        if (!SingletonCustom<AudioManager>.Instance.GetSeFlg())
        {

            mSoundButton.TextureName = "btn_sound_off";
            SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
        }
        else
        {
            mSoundButton.TextureName = "btn_sound_on";
            SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.TITLE, true, 0f, Define.BGM_VOLUME);
        }
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f);
    }

    public void ClickShareButton()
    {
        if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) return;

        int total = 0;
        int mapData = 0;
        // Walks every stage of every area through one flat index, splitting it into area and
        // stage. With STAGE_NUM 10, j = 23 reads area 2, stage 3.
        for( int j=0; j<Define.AREA_NUM * Define.STAGE_NUM; ++j )
        {
            mapData = GameSaveData.LoadStageData( j / Define.STAGE_NUM, j % Define.STAGE_NUM );
            // Only positive values are added, so stages with zero or negative saved data do not
            // change the star total.
            if( mapData > 0 )
            {
                total += mapData;
            }
        }

        // The shared message includes the total star count and the saved endless clear count.
        AdManager.Instance.ShowShare( "[Strike Gate]", 
                                      "The goal Irero to the target using the puck!" + System.Environment.NewLine +
                                      "Many missions are waiting for you!" + System.Environment.NewLine +
                                      "Total Star" + total + System.Environment.NewLine +
                                      "Endless Clear" + GameSaveData.LoadEndlessClearData() + System.Environment.NewLine + 
                                      "AppURL : https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.strike_gate" );
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f);
    }

    public void ClickGooglePlusButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;

        // After connecting, the current star total, mission and endless play counts, and endless
        // clears are passed to the trophy checks. The endless clear count is also submitted to the
        // endless leaderboard.
        GoogleManager.instance.Connect();
        GameSaveData.CheckTorophyTotalStar();
        GameSaveData.CheckTorophyMissionPlayNum(GameSaveData.GetMissionPlayNum());
        GameSaveData.CheckTorophyEndlessClearNum(GameSaveData.LoadEndlessClearData());
        GameSaveData.CheckTorophyEndlessPlayNum(GameSaveData.GetEndlessPlayNum());
        GoogleManager.instance.SubmitLeaderBoard(GameSaveData.ENDLESS_DATA_LEADER_BOARD_NO, GameSaveData.LoadEndlessClearData());
    }

    public void ClickRankingButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;
        GoogleManager.instance.ShowLeaderBoard(GameSaveData.ENDLESS_DATA_LEADER_BOARD_NO);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f);
    }

    /// <summary>
    /// Writes 3 into the saved map data for every stage of every area, without the fade check the
    /// other handlers use.
    /// </summary>
    public void ClickDebugButton()
    {
        for (int i = 0; i < Define.AREA_NUM; i++)
        {
            for (int j = 0; j < Define.STAGE_NUM; j++)
            {
                GameSaveData.SaveMapData(i, j, 3);
            }
        }
    }
}

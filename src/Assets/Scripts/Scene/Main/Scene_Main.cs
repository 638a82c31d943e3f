/*
 * Runs the main play scene as a chain of states. Init picks normal or endless mode from a
 * PlayerPrefs flag and sets the matching BGM and skins. Then the stage is built, objects are
 * created and an optional start direction plays, and a checking state watches MainPuckManager for
 * clear or game over before the result states run. In endless mode a clear increments the saved
 * stage, then either refreshes the stage in place or reloads the scene when the area changes. The
 * static start-direction skip flag and the ENDLESS_RESTART_FLG preference carry state across scene
 * reloads.
 */
using UnityEngine;

public class Scene_Main : StateBaseClass
{
    //////////////////////////////////////////////////
    public const string ENDLESS_STAGE_FLG = "ENDLESS_STAGE_FLG";
    /// <summary>
    /// PlayerPrefs key holding 1 once the endless start direction has played in the current run; it
    /// survives the reloads between areas and is cleared when the run fails.
    /// </summary>
    public const string ENDLESS_RESTART_FLG = "ENDLESS_RESTART_FLG";
    //カメラ調整
    public Camera m3DCamera = null;
    public Vector3 m3DCameraPntBackUp;
    public Skybox m3DCameraBackGround = null;
    public Material[] mBackGroundMaterials = null;
    //メニュー.
    public GameObject mMenuObject = null;
    //結果.
    public ResultClearManager mResultClearObject = null;
    public GameObject mResultFailedObject = null;
    //ステージオブジェクトマネージャ.
    public Main3DObjectManger mMain3DObjectManger = null;
    public GameObject mScrollHitCheck = null;
    //スタート演出.
    public GameStart mStartDirection = null;
    private bool mGameEndFlg;
    //メニューボタン.
    public tk2dButtonController mPauseBtn;
    [SerializeField]
    private tk2dButtonController mRetryBtn = null;
  
    //エンドレス.
    public static bool mEndlessFlg = false;
    //通常メニュー
    public PauseMenuManager mEndlessMenuObject = null;
    //エンドレスリザルト
    public ResultEndlessClearManager mResultEndlessClearObject = null;
    public ResultEndlessFailedManager mResultEndlessFailedObject = null;
    //ステージ数.
    public NumberSpriteManager mEndlessStageNum = null;
    public NumberSpriteManager mEndlessStageMaxNum = null;
    public tk2dSpriteController mEndlessStageDataBack = null;
    //エフェクト関連.
    public ParticleSystem[] mEndlessStageNumEffect = null;
    /// <summary>
    /// Each effect's emission rate as captured in Init, so SetEndlessStageNumEffectData scales from
    /// this baseline instead of compounding its own earlier changes.
    /// </summary>
    private float[] mEndlessStageNumEffectRate = null;
    //ネクストステージシステム.
    public EndlessNextStage mEndlessNextStage = null;
    public GameObject mEndlessStageNumAcnhor = null;

    //スタート演出無しのフラグ管理(リトライボタンはシーン再読込で実現しているので).
    static bool mOmitStartDirectionFlg = false;
    /// <summary>
    /// Static, so it outlives the reload that ClickRetryButton requests; StateCreateObject reads it
    /// to skip the start direction, and StateCheckGameEndInit clears it again.
    /// </summary>
    public static bool gsOmitStartDirectionFlg{get{return mOmitStartDirectionFlg;}set{mOmitStartDirectionFlg = value;}}

    public override void Init()
    {
        //Main専用カメラ同期.
        SingletonCustom<GlobalCameraManager>.Instance.SetCameraGlobalRect(m3DCamera);
        //BGM停止.
        SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
        //エンドレスチェック.
        if( PlayerPrefs.GetInt( ENDLESS_STAGE_FLG, 0 ) == 1 )
        {
            // Both counters are drawn without effects here, and must stay so, because
            // mEndlessStageNumEffectRate is built only later in Init and the effect path reads it;
            // the max counter shows the saved best, not the current stage.
            mEndlessFlg = true;
            //エンドレス表記.
            ShowEndlessStageNum( false );
            //最大数表記.
            ShowEndlessStageMaxNum( false, false );
            //ステージ生成.
            SetState( StateCreateEndlessStage, true );

            // The play count rises only while the restart flag is clear, so reloads between areas
            // of one run do not count as new plays.
            if (!IsEndlessStartFlg())
            {
                GameSaveData.AddEndlessPlayNum();
            }
        }
        else
        {
            //エンドレス表記.
            mEndlessStageNumAcnhor.SetActive(false);

            mEndlessFlg = false;
            //ステージ生成.
            SetState( StateCreateStage, true );
            //ミッション用プレイ回数を増やす.
            GameSaveData.AddMissionPlayNum();
        }

        //ステージに合わせたBGMを再生
        if (mEndlessFlg)
        {
            SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.ENDLESS, true, 0.0f, Define.BGM_VOLUME);
        }
        else
        {
            //ステージに合わせてBGM変更.
            switch (Main3DObjectManger.GetSelectAreaNo())
            {
                case 0: SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MAIN_00, true, 0.0f, Define.BGM_VOLUME); break;
                case 1: SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MAIN_01, true, 0.0f, Define.BGM_VOLUME); break;
                case 2: SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MAIN_02, true, 0.0f, Define.BGM_VOLUME); break;
            }
        }

        //エンドレスと通常でステージカラー変更.
        if( mEndlessFlg )
        {
            // Texture suffixes use the area number plus one; in endless mode the area comes from
            // the saved stage count, and the retry button is hidden.
            mPauseBtn.TextureName = "btn_pause_" + string.Format(Define.FORMAT_ZERO_2, GetEndlessAreaNum() + 1);
            mEndlessStageDataBack.TextureName = "bg_endless_stage_num" + string.Format(Define.FORMAT_ZERO_2, GetEndlessAreaNum() + 1);
            mRetryBtn.gameObject.SetActive(false);
        }
        else
        {
            mPauseBtn.TextureName = "btn_pause_" + string.Format(Define.FORMAT_ZERO_2, Main3DObjectManger.GetSelectAreaNo() + 1);
            mRetryBtn.TextureName = "bt_mainRetry" + string.Format(Define.FORMAT_ZERO_2, Main3DObjectManger.GetSelectAreaNo() + 1);
        }

        //ゲーム終了フラグ
        mGameEndFlg = false;



        //数変動時のエフェクトスケールなどを保持.
        mEndlessStageNumEffectRate = new float[mEndlessStageNumEffect.Length];
        // Runs in both modes, so mEndlessStageNumEffect must be assigned; later indexing by
        // GetEndlessAreaNum needs one entry per area.
        for( int i = 0;i < mEndlessStageNumEffectRate.Length; ++i )
        {
            mEndlessStageNumEffectRate[i] = mEndlessStageNumEffect[i].emissionRate;
        }
        //バナー広告用.
        AdManager.Instance.FelloActive( false );
        AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, true );
    }
    private void StateCreateStage()
    {
        //ステージの生成をおこなう.
        mMain3DObjectManger.CreateStage(-1, -1);
        //次のステージ生成状態へ遷移.
        SetState( StateCreateObject, true );
        //前のフレームで生成されたオブジェクト待ち時間.
        SingletonCustom<MainPuckManager>.Instance.GuideLineLengthen(mMain3DObjectManger.GetFieldLengthMg());
        mIntervalTime = 1.0f;
    }

    private void StateCreateObject()
    {
        mMain3DObjectManger.CreateObject();
    
        SingletonCustom<MainPuckManager>.Instance.STATE_PACK_APPER();

        // After a retry the start direction is skipped and checking begins after 0.5, while a
        // fresh load waits 2.0 before the start direction; StateCheckGameEndInit also skips the
        // tutorial on retry.
        if(gsOmitStartDirectionFlg)
        {
            if( mEndlessFlg == false )
            {
                SetState( StateCheckGameEndInit, StateCheckGameEnd, false);
            }
            else
            {
                SetState( StateCheckEndlessGaemEndInit, StateCheckEndlessGaemEnd, false);
            }

            //オジェククトが生成されスタート演出が発動するまでの待ち時間.
            mIntervalTime = 0.5f;
        }
        else
        {
            SetState( StateStartDirection, true );

            //オジェククトが生成されスタート演出が発動するまでの待ち時間.
            mIntervalTime = 2.0f;
        }
    }

    private void StateStartDirection()
    {
        mStartDirection.STATE_START();

        // Picks the normal or endless checking state; StateCreateObject makes the same choice on
        // the retry path.
        if(mEndlessFlg == false)
        {
            SetState( StateCheckGameEndInit, StateCheckGameEnd, false);
        }
        else
        {
            SetState( StateCheckEndlessGaemEndInit, StateCheckEndlessGaemEnd, false);
        }

        //スタートダッシュ演出の待ち時間.
        mIntervalTime = mStartDirection.GetDirectionTime();
        mIntervalTime = 0.5f;
    }
    //ゲームが終了しているかどうかをチェック開始時.
    private void StateCheckGameEndInit()
    {
        //チュートリアル作成.
        if(gsOmitStartDirectionFlg == false)
            SingletonCustom<MainTutorialDirection>.Instance.ShowTutorial( true );

        // Reset after the tutorial check, so only the single load following a retry skips the
        // start direction and tutorial.
        gsOmitStartDirectionFlg = false;

        //スタートダッシュ演出終了で,自機が生成され始める.
        SingletonCustom<MainPuckManager>.Instance.SetGameStartFlg(true);
    }
    //ゲームが終了しているかどうかをチェック中.
    private void StateCheckGameEnd()
    {
        //自機がゴールに入る.
        if( SingletonCustom<MainPuckManager>.Instance.GetGameOverFlg() == true )
        {
            // Game over is tested before clear, so if both flags are set in the same frame, the
            // clear transition is the last one requested.
            mIntervalTime = 0.5f;
            //ゲームが終了.
            mGameEndFlg = true;
            //結果表示.
            SetState( StateResultFailedInit, StateResultFailed, false );
        }
        //自機がゴールすべて入る.
        if( SingletonCustom<MainPuckManager>.Instance.GetGameClearFlg() == true )
        {
            mIntervalTime = 2.0f;
            //ゲームが終了.
            mGameEndFlg = true;
            //結果表示.
            SetState( StateResultClearInit, StateResultClear, false );
        }
    }
    //ゲーム終了フェード開始.
    private void StateResultClearInit()
    {
        //メニューがあったら非表示.
        mMenuObject.SetActive( false );
    }
    //ゲーム終了フェード.
    private void StateResultClear()
    {
        //メニューが非表示なら.
        if( mMenuObject.activeSelf == false )
        {
            //リザルトアクティブ化.
            mResultClearObject.gameObject.SetActive( true );
            //クリアランクの設定.
            mResultClearObject.SetClearRank(SingletonCustom<MainPuckManager>.Instance.GetStockPuckNum());

            Debug.Log( "StateResultClearInit" );
            //サウンド再生.
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.GAME_CLEAR, false, 0.0f, 1.0f);
            //停止処理.
            SetState(StatePause, true);
        }
    }

    //ゲーム失敗フェード開始.
    private void StateResultFailedInit()
    {
        //メニューがあったら非表示.
        mMenuObject.SetActive( false );
    }
    //ゲーム失敗フェード.
    private void StateResultFailed()
    {
        // The menu was deactivated in the init step, so this normally passes on the first frame;
        // the result is shown and the scene parks in the empty StatePause.
        if( mMenuObject.activeSelf == false )
        {
            mMenuObject.SetActive( false );
            mResultFailedObject.SetActive( true );
            //ポーズ処理.
            SetState( StatePause, true );
            SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.GAME_OVER, false, 0.0f, 1.0f );
        }
    }

    //停止.
    private void StatePause()
    {

    }

    //ボタン処理.
    public void ClickMenuButton()
    {
        //ゲーム終了ならUIを作成しない
        if( mGameEndFlg )
        {
            // No pause menu once a result is pending; in endless mode EndlessNextStageInit clears
            // this flag again, so the menu works on the next stage.
            return;
        }
        //メニュー.
        if( mEndlessFlg )
        {
            mEndlessMenuObject.gameObject.SetActive( true );
            mEndlessMenuObject.SetEndlessStageData();
        }
        else
        {
            mMenuObject.SetActive( true );
        }
        //ポーズ処理.
        SetPauseFlg( PAUSE_LEVEL.GAME );
      Debug.Log( "ClickMenuButton" );
    }
    public void ClickRetryButton()
    {
        //フェード中.
        if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true )
        {
            return;
        }

        //リスタート時は,スタート演出スルーフラグを立て,リロード.
        SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT );
        // Set after the reload is requested; being static, it is still true for the Scene_Main of
        // the reloaded scene, which then takes the retry path.
        gsOmitStartDirectionFlg = true;
    }

    private void Update()
    {
        // Kept because this method hides the base class's Update. The Escape branch repeats
        // ClickMenuButton's checks and actions, so a change to one belongs in both.
        base.Update();
        //Escキー.
        if( Input.GetKeyDown( KeyCode.Escape ) )
        {
            //ゲーム終了ならUIを作成しない.
            if( mGameEndFlg == true )
            {
                return;
            }

            //メニュー.
            if( mEndlessFlg )
            {
                mEndlessMenuObject.gameObject.SetActive( true );
                mEndlessMenuObject.SetEndlessStageData();
            }
            else
            {
                mMenuObject.SetActive( true );
            }
            //ポーズ処理.
            SetPauseFlg( PAUSE_LEVEL.GAME );
        }
    }
    //-------------------------------------------------------------------------
    //エンドレス用.
    private void StateCreateEndlessStage()
    {
        //ステージの生成をおこなう.
        mMain3DObjectManger.CreateEndlessStage();
        //ぐるぐるライン
        SingletonCustom<MainPuckManager>.Instance.GuideLineLengthen(mMain3DObjectManger.GetFieldLengthMg());
        //ヘルプを最初に一度だけ表示するように.
        if( GameSaveData.IsAlreadyShowEndlessHelp() == false )
        {
            //ギミック出力まで多少の時間を空ける.
            SetState( StateFirstEndlessHelpInit, StateFirstEndlessHelp, false );
        }
        else
        {
            //次のステージ生成状態へ遷移.
            SetState( StateCreateObjectEndlessStage, true );
            //前のフレームで生成されたオブジェクト待ち時間.
            mIntervalTime = 1.0f;
        }
    }

    private void StateCreateObjectEndlessStage()
    {
        mMain3DObjectManger.CreateObjectEndlessStage();
        
        SingletonCustom<MainPuckManager>.Instance.STATE_PACK_APPER();

        //スタート演出が済んでいるかどうか.
        if( IsEndlessStartFlg() == false )
        {
            // The endless start direction plays once per run: the flag lives in PlayerPrefs, so
            // later stages and area reloads go straight to the checking state.
            SetState( StateEndlessStartDirection, true );
            //フラグ処理.
            SetEndlessStartFlg( true );
        }
        else
        {
            SetState(StateCheckEndlessGaemEndInit, StateCheckEndlessGaemEnd, false);
        }

        //オジェククトが生成されスタート演出が発動するまでの待ち時間.
        mIntervalTime = 0.5f;
    }
    /// <summary>
    /// Entered only when IsAlreadyShowEndlessHelp is false; StateFirstEndlessHelp then polls until
    /// the help is closed and moves on to object creation.
    /// </summary>
    private void StateFirstEndlessHelpInit()
    {
        mEndlessMenuObject.FirstShowEndlessHelp();
    }
    private void StateFirstEndlessHelp()
    {
        //チュートリアル終了.
        if( mEndlessMenuObject.IsShowEndlessHelp() == false )
        {
			//ギミック出力時間終了次第,ギミック生成.
            SetState( StateCreateObjectEndlessStage, true );
            //前のフレームで生成されたオブジェクト待ち時間.
            mIntervalTime = 0.25f;
        }
    }
    //スタート演出(エンドレスレース).
    private void StateEndlessStartDirection()
    {
        mStartDirection.STATE_START();

        SetState( StateCheckEndlessGaemEndInit, StateCheckEndlessGaemEnd, false);
        
        //スタートダッシュ演出の待ち時間.
        mIntervalTime = mStartDirection.GetDirectionTime();
        
        mIntervalTime = 1.0f;
    }

    //ステージ数表記関連.
    private void ShowEndlessStageNum( bool _createEffect = true )
    {
        //色変更.
        switch( GetEndlessAreaNum() )
        {
            case 0: mEndlessStageNum.SetFont( NumberSpriteManager.FONT_TYPE.TYPE_BLUE ); break;
            case 1: mEndlessStageNum.SetFont( NumberSpriteManager.FONT_TYPE.TYPE_RED ); break;
            case 2: mEndlessStageNum.SetFont( NumberSpriteManager.FONT_TYPE.TYPE_YELLOW ); break;
        }
        //エフェクト生成.
        if( _createEffect )
        {
            SetEndlessStageNumEffectData( GetEndlessAreaNum() );
        }
        // The saved stage count is zero-based, so one is added for display: a saved 4 shows as 5.
        mEndlessStageNum.SetNumber( ( GameSaveData.LoadEndlessNowData() + 1 ).ToString(), 0.18f, NumberSpriteManager.FONT_TYPE.MAX );
    }
    private void ShowEndlessStageMaxNum( bool _createEffect = true, bool _overFlg = true )
    {
        //色変更.
        switch( GetEndlessAreaNum() )
        {
            case 0: mEndlessStageMaxNum.SetFont( NumberSpriteManager.FONT_TYPE.TYPE_BLUE ); break;
            case 1: mEndlessStageMaxNum.SetFont( NumberSpriteManager.FONT_TYPE.TYPE_RED ); break;
            case 2: mEndlessStageMaxNum.SetFont( NumberSpriteManager.FONT_TYPE.TYPE_YELLOW ); break;
        }
        //エフェクト生成
        if( _createEffect )
        {
            SetEndlessStageNumEffectData( GetEndlessAreaNum() );
        }
        // _overFlg picks the current stage count instead of the saved best; Init passes false, so
        // the best record is shown.
        if( _overFlg == true )
        {
            mEndlessStageMaxNum.SetNumber( GameSaveData.LoadEndlessNowData().ToString(), 0.18f, NumberSpriteManager.FONT_TYPE.MAX );
        }
        else
        {
            mEndlessStageMaxNum.SetNumber( GameSaveData.LoadEndlessClearData().ToString(), 0.18f, NumberSpriteManager.FONT_TYPE.MAX );
        }
    }
    //画面上部のステージ数が表示されるエフェクトの値をセット.
    private void SetEndlessStageNumEffectData( int _areaNum )
    {
        //エフェクトの出方変更.
        mEndlessStageNumEffect[_areaNum].emissionRate = mEndlessStageNumEffectRate[_areaNum] * ( 1.0f + ( GameSaveData.LoadEndlessNowData() + 1 ) / 10 );
        // The factor 1 + (now + 1) / 10 uses integer division, so it steps every ten stages: now 8
        // gives 9 / 10 = 0 and factor 1, now 14 gives 15 / 10 = 1 and factor 2. It scales both the
        // emission rate above and the effect's x scale; y and z keep their values because the
        // current scale is copied first.
        CalcManager.mCalcVector3 = mEndlessStageNumEffect[_areaNum].transform.localScale;
        CalcManager.mCalcVector3.x = 1.0f + ( GameSaveData.LoadEndlessNowData() + 1 ) / 10;
        mEndlessStageNumEffect[_areaNum].transform.localScale = CalcManager.mCalcVector3;

        //生成位置は数表記位置の中心.
        CalcManager.mCalcVector3 = mEndlessStageNum.GetCenterPos();
        //エフェクトは最前面に表示.
        CalcManager.mCalcVector3.z -= 50.0f;
        mEndlessStageNumEffect[_areaNum].transform.position = CalcManager.mCalcVector3;
        //エフェクト生成.
        mEndlessStageNumEffect[_areaNum].Play();
    }

    /// <summary>
    /// Unlike StateCheckGameEndInit, this touches neither the tutorial nor the retry skip flag.
    /// </summary>
    private void StateCheckEndlessGaemEndInit()
    {
        //スタートダッシュ演出終了で,自機が生成され始める.
        SingletonCustom<MainPuckManager>.Instance.SetGameStartFlg( true );
    }
    //ゲームが終了しているかどうかをチェック中.
    private void StateCheckEndlessGaemEnd()
    {
        //自機がゴールすべて入る.
        if( SingletonCustom<MainPuckManager>.Instance.GetGameClearFlg() == true )
        {
            mIntervalTime = 1.5f;
            //ゲームが終了.
            mGameEndFlg = true;
            //結果表示.
            SetState( StateResultEndlessClearInit, StateResultEndlessClear, false );
        }

        //自機がゴールに入る.
        if( SingletonCustom<MainPuckManager>.Instance.GetGameOverFlg() == true )
        {
            // Clear is tested first and game over second, the reverse of normal mode, so on a
            // same-frame tie the failure transition is the last one requested.
            mIntervalTime = 0.5f;
            //ゲームが終了.
            mGameEndFlg = true;
            //結果表示.
            SetState( StateResultEndlessFailedInit, StateResultEndlessFailed, false );
        }
    }
    //エンドレスクリア開始.
    private void StateResultEndlessClearInit()
    {
        //メニューがあったら非表示.
        mEndlessMenuObject.gameObject.SetActive( false );
        //自機がゴールすべて入る.
        SingletonCustom<MainPuckManager>.Instance.MyPuckDeath();
        //ステージオブジェクトのクリア.
        mMain3DObjectManger.AllDeleteObject();
        //データを保存.
        GameSaveData.SaveEndlessNowData( GameSaveData.LoadEndlessNowData() + 1 );
        //不要パック破棄.
        SingletonCustom<MainPuckManager>.Instance.DestroyAllTargetPuck();  
    }
    //エンドレスクリア.
    private void StateResultEndlessClear()
    {
        //結果画面が表示
        if( mEndlessMenuObject.gameObject.activeSelf == false )
        {
            Debug.Log( "StateResultClearInit" );

            // mGameEndFlg was set when the clear was detected; EndlessNextStageInit clears it so
            // the menu can open on the next stage.
            SetState( EndlessNextStageInit, EndlessNextStage, false );
        }
    }

    public void EndlessNextStageInit()
    {
        //ゲーム終了フラグ
        mGameEndFlg = false;
    }

    public void EndlessNextStage()
    {
        //画面上部表記から-1ずらす.
        mEndlessNextStage.START_DIRECTION( ( GameSaveData.LoadEndlessNowData() - 1 ) / 5 % Define.AREA_NUM, GameSaveData.LoadEndlessNowData() + 1);
        // StateResultEndlessClearInit has already incremented the saved count, so now - 1 is the
        // stage just cleared, and its area is compared with the new one. Example: now 10 gives 9 /
        // 5 = 1 against 10 / 5 = 2 before the modulo by Define.AREA_NUM, so the scene reloads
        // after 2.0; now 7 gives 1 against 1, so the counter is updated in place.
        if( GetEndlessAreaNum() != ( GameSaveData.LoadEndlessNowData() - 1 ) / 5 % Define.AREA_NUM )
        {
            mIntervalTime = 2.0f;
            SetState( ReloadMainGame, true );
        }
        else
        {
            SetState( UpdateStageNum, true );
        }
    }

    public void ReloadMainGame()
    {
        SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT );
    }

    //エンドレス失敗開始.
    private void StateResultEndlessFailedInit()
    {
        //メニューがあったら非表示.
        mEndlessMenuObject.gameObject.SetActive( false );
    }
    //エンドレス失敗.
    private void StateResultEndlessFailed()
    {
        if( mEndlessMenuObject.gameObject.activeSelf == false )
        {
            // The best record is raised only when this run beat it; the leaderboard and trophy
            // calls below always use the stored best, which by then includes this run.
            if( GameSaveData.LoadEndlessNowData() > GameSaveData.LoadEndlessClearData() )
            {
                GameSaveData.SaveEndlessClearData( GameSaveData.LoadEndlessNowData() );
                mResultEndlessFailedObject.SetNewRecordFlg( true );
            }
            else
            {
                mResultEndlessFailedObject.SetNewRecordFlg( false );
            }
            //フレンドデータ用にスコア送信.
            GoogleManager.instance.SubmitLeaderBoard( GameSaveData.ENDLESS_DATA_LEADER_BOARD_NO, GameSaveData.LoadEndlessClearData() );

            //最大ステージ更新
            GameSaveData.CheckTorophyEndlessClearNum(GameSaveData.LoadEndlessClearData());



            mResultEndlessFailedObject.gameObject.SetActive( true );
            // Clearing the restart flag makes the next endless start play the start direction
            // again and count as a new play in Init.
            SetEndlessStartFlg( false );
            //ポーズ処理.
            SetState( StatePause, true );
            //サウンド再生.
            SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.GAME_CLEAR, false, 0.0f, 1.0f );
        }
    }
    /// <summary>
    /// ステージ数更新.
    /// </summary>
    public void UpdateStageNum()
    {
        // Used when the area stays the same: pucks are reset and the counter is redrawn with its
        // effect without a reload, then objects are recreated after 2.0.
        SingletonCustom<MainPuckManager>.Instance.ResetPuckManager();
        ShowEndlessStageNum( true );
        //ステージオブジェクトのリクリエイトと待機.
        SetState( StateCreateObjectEndlessStage, true );
        mIntervalTime = 2.0f;
    }

    //エリアナンバー用.
    public static int GetEndlessAreaNum()
    {
        // The area advances every five saved stages and wraps after Define.AREA_NUM areas: for
        // Define.AREA_NUM above 1, now 0 to 4 is area 0 and 5 to 9 is area 1.
        return GameSaveData.LoadEndlessNowData() / 5 % Define.AREA_NUM;
    }
    //エンドレスステージ数.
    public static int GetEndlessStageNum()
    {
        // Zero-based, unlike the number drawn by ShowEndlessStageNum.
        return GameSaveData.LoadEndlessNowData();
    }

    //スタート演出が済んでいるかどうか.
    public bool IsEndlessStartFlg()
    {
        return PlayerPrefs.GetInt( ENDLESS_RESTART_FLG, 0 ) == 1;
    }
    //スタート演出が済んでいるかどうか.
    public static void SetEndlessStartFlg( bool _flg )
    {
        if( _flg == true )
        {
            PlayerPrefs.SetInt( ENDLESS_RESTART_FLG, 1 );
        }
        else
        {
            PlayerPrefs.SetInt( ENDLESS_RESTART_FLG, 0 );
        }
        // Saved at once so the flag is written to storage, not only held in memory.
        PlayerPrefs.Save();
    }

    //ヘルプ表示.
    public void ClickEndlessHelp()
    {
        //フェード中.
        if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true )
        {
            return;
        }
        mEndlessMenuObject.ClickEndlessHelp();
    }
    //ヘルプ非表示.
    public void ClickCloseEndlessHelpc()
    {
        // Both help buttons are ignored during a scene fade, the same guard ClickRetryButton uses.
        if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true )
        {
            return;
        }
        mEndlessMenuObject.ClickCloseEndlessHelpc();
    }
};

/*
 * Drives the stage select screen. Init builds one button per stage across every area, plus guide
 * frames and area tabs, and Resume refreshes stars, area locks and clear ranks from save data. The
 * state method tracks which area the horizontal scroll is showing. Every area jump uses one
 * formula, x = W/2 - W*n for area n with W the window width, and SetNowArea maps the scroll x back
 * to an area by the matching thresholds. Opening a stage preview freezes all scrolling until the
 * Yes or No handler restores it. CalcManager's shared vectors act as scratch space and are filled
 * just before each use.
 */
using UnityEngine;

/**
 * ステージセレクトのボタンを制御.
 */
public class Scene_StageSelect : StateBaseClass
{
    //--------拡縮ボタンのエリア--------
    public GameObject mAreaButtonAnchor; //アンカー
    public AreaButton mAreaButtonPref;   //プレハブ
    /// <summary>
    /// Gap between area tabs as a fraction of one tab's width; with (i - 1) in Init, tab 0 sits one
    /// step left of the anchor.
    /// </summary>
    private float AREA_BUTTON_SPACE = 0.97f;    //ボタン同士の空白
    public float AREA_BUTTON_EXPANSION;         //選択されたボタン | 拡大された値

    //---------ステージボタン----------
    public GameObject[] mStageButtonAnchor;     //アンカー
    public StageButton[] mStageButtonPref;       //プレハブ
    /// <summary>
    /// Flat array of every stage button; index i belongs to area i / Define.STAGE_NUM and is stage
    /// i % Define.STAGE_NUM within it.
    /// </summary>
    private StageButton[] mStageButton;         //本体
    /// <summary>
    /// Vertical distance in world units between rows of stage buttons.
    /// </summary>
    private float STAGE_BUTTON_LINE_SPACE = 165;//ボタンの列スペース
    /// <summary>
    /// Extra horizontal gap as a fraction of a button's width, so the column step is width * 1.15.
    /// </summary>
    private float STAGE_BUTTON_SPACE = 0.15f;   //ボタン同士の空白
    private int STAGE_COLUMN_NUM = 3;           //横に何個並ぶか

    public GameObject mStageButtonGreenPref;    //ボタンのみどり枠
    /// <summary>
    /// Holds only the last guide frame created, since each loop pass overwrites it.
    /// </summary>
    private GameObject mStageButtonGreen;       //本体

    //---------ステージのスクロール------------
    public ScrollManager[] mStageButtonScroll;  //各エリアのスクロールオブジェクト

    //-------プレビュー---------
    public GameObject mStagePreview;            //本体
    /// <summary>
    /// Horizontal scroll that holds all areas side by side; its x position decides the current
    /// area.
    /// </summary>
    public ScrollManager mScrollObject;
    /// <summary>
    /// Scrolls frozen while the preview is open and released by ClickPreviewYes or ClickPreviewNo.
    /// </summary>
    public ScrollManager[] mVerticalScrollObject;

    public tk2dSpriteController mAreaPrevArrow;
    public tk2dSpriteController mAreaNextArrow;
    public tk2dSpriteController mAreaUnderArrow;
    /// <summary>
    /// Running time that drives the arrow pulse in SetNowArea.
    /// </summary>
    public float mArrowAlphaTime;

    /// <summary>
    /// Total stars per area, rebuilt in Resume and checked against Define.NEXT_OPEN_NEED_STAR to
    /// unlock the next area.
    /// </summary>
    private int[] mAreaStarNum;
    /// <summary>
    /// Leftmost allowed scroll position; a jump whose target x lies left of this is refused.
    /// </summary>
    public GameObject mScrollEndAnchor;

    /// <summary>
    /// Index a - 1 holds the lock overlay for area a, so area 0 has no entry.
    /// </summary>
    public GameObject[] mAreaLock;
    public NumberSpriteManager[] mAreaStarNumText;

    //nowAreaNo=mNowAreaNo+1で指定
    private int mNowAreaNo;
    /// <summary>
    /// Per area, either DEFAULT_OPEN_LOCK when the area is locked, or a count of unplayed stages
    /// seen so far; Resume stops setting clear ranks in an area once this reaches
    /// DEFAULT_OPEN_LOCK.
    /// </summary>
    private int[] mNotClearNum = new int[Define.AREA_NUM];

    /// <summary>
    /// Marks a locked area in mNotClearNum, and buttons with i below it always get their clear
    /// rank.
    /// </summary>
    private readonly int DEFAULT_OPEN_LOCK = 6;

    /// <summary>
    /// PlayerPrefs key for an area to scroll to on Resume; -1 means none, and Resume clears it
    /// after use.
    /// </summary>
    public static string PREF_PLAY_AREA_NO = "PREF_PLAY_AREA_NO";

    /// <summary>
    /// Buttons are instantiated under their area's anchor first, then laid out in a second pass
    /// that needs the first button's size.
    /// </summary>
    override public void Init()
    {
        //ステージボタンの生成
        mStageButton = new StageButton[Define.STAGE_NUM * Define.AREA_NUM];
        //エリアの星の数を初期化
        mAreaStarNum = new int[Define.AREA_NUM];

        int i = 0;

        for (i = 0; i < mStageButton.Length; i++)
        {
            mStageButton[i] = Instantiate(mStageButtonPref[i / Define.STAGE_NUM],
                                      mStageButtonAnchor[i / Define.STAGE_NUM].transform.position,
                                      Quaternion.identity) as StageButton;

            mStageButton[i].transform.parent = mStageButtonAnchor[i / Define.STAGE_NUM].transform;
              
            mStageButton[i].SetSendTarget(this.gameObject);
            mStageButton[i].SetButtonNo(i % Define.STAGE_NUM);
        }

        // Column step = width * (1 + 0.15); for a width of 100 that is 115. It stays in
        // mCalcVector3 through the layout and guide loops, so nothing may write mCalcVector3
        // between here and those loops.
        CalcManager.mCalcVector3.x = mStageButton[0].GetButton().GetSize().x + mStageButton[0].GetButton().GetSize().x * STAGE_BUTTON_SPACE;
        CalcManager.mCalcVector3.y = 0;
        CalcManager.mCalcVector3.z = 0;

        //生成されたボタンの位置を調整する
        for (i = 0; i < mStageButton.Length; i++)
        {
            // Left column x = anchor x - step * (3 - 1) / 2, which centres three columns on the
            // anchor: with step 115 they fall at anchor - 115, anchor and anchor + 115.
            CalcManager.mCalcVector2.x = mStageButtonAnchor[i / Define.STAGE_NUM].transform.position.x - CalcManager.mCalcVector3.x * (STAGE_COLUMN_NUM - 1) * 0.5f;

            // Column is i % STAGE_COLUMN_NUM and row is (stage index in area) / STAGE_COLUMN_NUM;
            // each row drops 165, and z is kept.
            mStageButton[i].transform.position =
                new Vector3(CalcManager.mCalcVector2.x + CalcManager.mCalcVector3.x * (i % STAGE_COLUMN_NUM),
                            mStageButtonAnchor[i / Define.STAGE_NUM].transform.position.y - STAGE_BUTTON_LINE_SPACE * ((i % Define.STAGE_NUM) / STAGE_COLUMN_NUM),
                            mStageButton[i].transform.position.z);

        }

        //ガイド用
        for (i = 0; i < Define.STAGE_NUM; i++)
        {
            // Guide frames use the same grid as the stage buttons, laid out once for
            // Define.STAGE_NUM cells under anchor 3.
            mStageButtonGreen = Instantiate(mStageButtonGreenPref,
                                      mStageButtonAnchor[3].transform.position,
                                      Quaternion.identity) as GameObject;

            mStageButtonGreen.transform.parent = mStageButtonAnchor[3].transform;

            CalcManager.mCalcVector2.x = mStageButtonAnchor[3].transform.position.x - CalcManager.mCalcVector3.x * (STAGE_COLUMN_NUM - 1) * 0.5f;
            mStageButtonGreen.transform.position = new Vector3(CalcManager.mCalcVector2.x + CalcManager.mCalcVector3.x * (i % STAGE_COLUMN_NUM),
                                                               mStageButtonAnchor[3].transform.position.y - STAGE_BUTTON_LINE_SPACE * (i / STAGE_COLUMN_NUM),
                                                               mStageButtonGreen.transform.position.z);
        }

        //エリアボタンの生成
        for (i = 0; i < Define.AREA_NUM; i++)
        {
            // Area tabs are spaced by their own width times AREA_BUTTON_SPACE; each tab receives
            // its loop index as its button number.
            AreaButton areaButton = Instantiate(mAreaButtonPref, mAreaButtonAnchor.transform.position, Quaternion.identity) as AreaButton;
            areaButton.transform.parent = mAreaButtonAnchor.transform;
            areaButton.transform.position += Vector3.right * areaButton.GetButton().GetSize().x * AREA_BUTTON_SPACE * (i - 1);
            areaButton.SetSendTarget(this.gameObject);
            areaButton.SetButtonNo(i);
        }

        mNowAreaNo = 0;
        // Registers StateCheckNowArea as the current state, so the area check runs from then on.
        SetState(new StateMethod( StateCheckNowArea ), true);
    }

    override public void Resume()
    {
		// Stops current music, then starts the stage select track looping at Define.BGM_VOLUME.
		SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
        SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.STASELE, true, 0f, Define.BGM_VOLUME);

        int num = 0;
        int i;

        //エリア開放情報を初期化
        for(i = 0; i< mNotClearNum.Length; i++)
        {
            mNotClearNum[i] = 0;
        }

        //エリアの星の数を初期化
        for (i = 0; i < mAreaStarNum.Length; i++)
        {
            mAreaStarNum[i] = 0;
        }

        // A negative saved value marks an unplayed stage: it adds 0 stars and raises the area's
        // unplayed count.
        for (i = 0; i < mStageButton.Length; i++)
        {
            //ステージの星の数を取得
            num = GameSaveData.LoadStageData(i / Define.STAGE_NUM, i % Define.STAGE_NUM);

            //ステージボタンの表示
            mAreaStarNum[i / Define.STAGE_NUM] += (num >= 0 ? num : 0);

            // At the first stage of each area after area 0, the previous area's full star total is
            // already summed, so the lock is decided here before any of this area's buttons are
            // handled.
            if (i >= Define.STAGE_NUM && i % Define.STAGE_NUM == 0)
            {
                if (mAreaStarNum[i / Define.STAGE_NUM - 1] < Define.NEXT_OPEN_NEED_STAR  ){
                    mNotClearNum[i / Define.STAGE_NUM] = DEFAULT_OPEN_LOCK;

                    mAreaLock[i / Define.STAGE_NUM - 1].SetActive(true);
                }else{
                    mAreaLock[i / Define.STAGE_NUM - 1].SetActive(false);
                }
            }



            if (i >= (Define.STAGE_NUM * (i + 1)) && i < (Define.STAGE_NUM * (i + 1)) + DEFAULT_OPEN_LOCK && !mAreaLock[i / Define.STAGE_NUM - 1].activeSelf) {
                mStageButton[i].SetClearRank(GameSaveData.LoadStageData(i / Define.STAGE_NUM, i % Define.STAGE_NUM));
            }

            // Worked case: in an unlocked area the count starts at 0 and rises after each unplayed
            // stage, so once six unplayed stages have been seen, later buttons in that area are
            // skipped. In a locked area the count starts at 6, so none are set. Indices below 6
            // always pass.
            if (mNotClearNum[i / Define.STAGE_NUM] < DEFAULT_OPEN_LOCK || i < DEFAULT_OPEN_LOCK)
            {
                mStageButton[i].SetClearRank(GameSaveData.LoadStageData(i / Define.STAGE_NUM, i % Define.STAGE_NUM));
            }

            if (num < 0)
            {
                mNotClearNum[i / Define.STAGE_NUM]++;
            }
        }

        for (i = 0; i < mAreaStarNumText.Length; i++)
        {
            // Shows the area's star total, or "0" when it has none.
            if (mAreaStarNum[i] > 0)
            {
                mAreaStarNumText[i].SetNumber(mAreaStarNum[i].ToString(), -1, NumberSpriteManager.FONT_TYPE.MAX);
            }
            else
            {
                mAreaStarNumText[i].SetNumber("0", -1, NumberSpriteManager.FONT_TYPE.MAX);
            }

        }


        // Restores the scroll to a saved area using the shared area formula, only if that target
        // is not past the scroll end, then clears the key so the jump happens once.
        if (PlayerPrefs.GetInt(PREF_PLAY_AREA_NO, -1) != -1)
        {
            CalcManager.mCalcVector3.x = SingletonCustom<GlobalCameraManager>.Instance.GetWindowWidth() / 2 - SingletonCustom<GlobalCameraManager>.Instance.GetWindowWidth() * PlayerPrefs.GetInt(PREF_PLAY_AREA_NO, -1);
            CalcManager.mCalcVector3.y = mScrollObject.transform.position.y;
            CalcManager.mCalcVector3.z = mScrollObject.transform.position.z;

            if(CalcManager.mCalcVector3.x >= mScrollEndAnchor.transform.position.x)
            {
                mScrollObject.transform.position = CalcManager.mCalcVector3;
            }
            
            PlayerPrefs.SetInt(PREF_PLAY_AREA_NO, -1);
            PlayerPrefs.Save();
        }

        SetNowArea();

        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, true ); 
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true ); 
    }

    /// <summary>
    /// While the horizontal scroll moves, every stage scroll is frozen and all arrows are hidden;
    /// once it stops, SetNowArea picks the area and re-enables things.
    /// </summary>
    public void StateCheckNowArea()
    {
        if (!mScrollObject.GetScrollFlg())
        {
            SetNowArea();
        }
        else
        {
            //エリアが動いているので
            //無効な状態にしておく
            for (int i = 0; i < mStageButtonScroll.Length; i++)
            {
                mStageButtonScroll[i].SetDisableFlg(true);
            }
            mAreaPrevArrow.gameObject.SetActive(false);
            mAreaNextArrow.gameObject.SetActive(false);
            mAreaUnderArrow.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Thresholds match the jump formula: with W = 640, area n targets x = 320 - 640n, giving 320,
    /// -320, -960 and -1600, which fall in the &gt;= 0, &gt;= -640, &gt;= -1280 and else branches
    /// for areas 0 to 3.
    /// </summary>
    private void SetNowArea()
    {
        mAreaNextArrow.gameObject.SetActive(true);
        mAreaPrevArrow.gameObject.SetActive(true);
        mAreaUnderArrow.gameObject.SetActive(true);

        // All stage scrolls are frozen first, so at most the current area's scroll is released
        // below.
        for (int i = 0; i < mStageButtonScroll.Length; i++)
        {
            mStageButtonScroll[i].SetDisableFlg(true);
        }

        //各エリアごとの有効化　無効化判定
        if (mScrollObject.transform.position.x >= 0)
        {
            //平地
            mNowAreaNo = 0;
            mAreaPrevArrow.gameObject.SetActive(false);
        }
        else if (mScrollObject.transform.position.x >= -SingletonCustom<GlobalCameraManager>.Instance.GetWindowWidth())
        {
            //庭園
            mNowAreaNo = 1;
        }
        else if (mScrollObject.transform.position.x >= -SingletonCustom<GlobalCameraManager>.Instance.GetWindowWidth() * 2)
        {
            //遺跡
            mNowAreaNo = 2;
        }
        else
        {
            mNowAreaNo = 3;
            //地下
            mAreaNextArrow.gameObject.SetActive(false);
        }

        // Area 3 never has its stage scroll enabled and is not passed to Main3DObjectManger here.
        if (mNowAreaNo != 3)
        {
            Main3DObjectManger.SetSelectAreaNo(mNowAreaNo);

            if (mNowAreaNo == 0)
            {
                mStageButtonScroll[mNowAreaNo].SetDisableFlg(false);
            }
            else
            {
                // An area's stages scroll only once the previous area has at least
                // Define.NEXT_OPEN_NEED_STAR stars, matching the lock rule in Resume.
                if (mAreaStarNum[mNowAreaNo - 1] >= Define.NEXT_OPEN_NEED_STAR)
                {
                    mStageButtonScroll[mNowAreaNo].SetDisableFlg(false);
                }
            }

            // The down arrow is hidden when the area's scroll reports IsOverScroll for DOWN.
            mAreaUnderArrow.gameObject.SetActive(!mStageButtonScroll[mNowAreaNo].IsOverScroll(ScrollManager.SCROLL_TYPE.DOWN));
        }

        //矢印の強調
        mArrowAlphaTime += Time.deltaTime;

        // Side arrows follow sin and the down arrow follows cos of the same time, so they pulse a
        // quarter cycle apart.
        mAreaNextArrow.ColorA = Mathf.Sin(mArrowAlphaTime * 4);
        mAreaPrevArrow.ColorA = mAreaNextArrow.ColorA;
		mAreaUnderArrow.ColorA = Mathf.Cos(mArrowAlphaTime * 4);
    }

    //エリアボタンをタッチしたとき
    public void ClickAreaButton(int _no)
    {
        // The incoming number is reduced by one before it is used as an area index.
        _no -= 1;

        CalcManager.mCalcVector3.x = SingletonCustom<GlobalCameraManager>.Instance.GetWindowWidth() / 2 - SingletonCustom<GlobalCameraManager>.Instance.GetWindowWidth() * _no;
        CalcManager.mCalcVector3.y = mScrollObject.transform.position.y;
        CalcManager.mCalcVector3.z = mScrollObject.transform.position.z;

        // Jump, 3D area selection and sound all happen only when the target lies within the scroll
        // end.
        if(CalcManager.mCalcVector3.x >= mScrollEndAnchor.transform.position.x)
        {
            mScrollObject.ForcingMove( CalcManager.mCalcVector3 );

            Main3DObjectManger.SetSelectAreaNo(_no);

            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
        }
    }

    //ステージボタンをタッチしたとき
    public void ClickStageSelectButton(int _no)
    {

		// A touch that has moved 50 or more counts as a drag, so the stage is not opened.
		if(SingletonCustom<TouchManager>.Instance.MoveLength(0)>=50)
		{
			return;
		}

        _no -= 1;

        //プレビュー表示中は無視
        if (mStagePreview.gameObject.activeSelf)
        {
            return;
        }

        //プレビュー表示
        mStagePreview.gameObject.SetActive(true);

        //3Dオブジェクト
        Main3DObjectManger.SetSelectMapNo(_no % Define.STAGE_NUM);

        //スクロール停止
        mScrollObject.SetDisableFlg(true);
        // Freezes every scroll while the preview is open so the list cannot move beneath it.
        for (int i = 0; i < mVerticalScrollObject.Length; i++)
        {
            mVerticalScrollObject[i].SetDisableFlg(true);
        }
        ScrollManager.SetAllDisableFlg(true);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
    }

    //プレビューのゲームスタート
    public void ClickPreviewYes()
    {
		// Ignored during a fade so a second tap cannot request another scene change.
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
		{
			return;
		}

        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.PUCK_SELECT);
        mStagePreview.gameObject.SetActive(false);

        // Restores the scrolls frozen by ClickStageSelectButton.
        mScrollObject.SetDisableFlg(false);
        for (int i = 0; i < mVerticalScrollObject.Length; i++)
        {
            mVerticalScrollObject[i].SetDisableFlg(false);
        }
        ScrollManager.SetAllDisableFlg(false);


        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
    }

    //プレビューのゲームキャンセル
    public void ClickPreviewNo()
    {
        // Cancel closes the preview and releases the same scrolls as ClickPreviewYes, without
        // changing scene.
        mStagePreview.gameObject.SetActive(false);

        mScrollObject.SetDisableFlg(false);
        for (int i = 0; i < mVerticalScrollObject.Length; i++)
        {
            mVerticalScrollObject[i].SetDisableFlg(false);
        }
        ScrollManager.SetAllDisableFlg(false);


        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
    }

    //タイトルに戻る
    public void ClickReturnTitle()
    {
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
		{
			return;
		}

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);

        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE);

    }

    //右矢印をタッチしたとき
    public void ClickNextArrow()
    {
        Debug.Log("ClickNextArrow");

        // Targets area mNowAreaNo + 1; past the last area the target falls left of the scroll end
        // and nothing moves.
        CalcManager.mCalcVector3.x = SingletonCustom<GlobalCameraManager>.Instance.GetWindowWidth() / 2 - SingletonCustom<GlobalCameraManager>.Instance.GetWindowWidth() * (mNowAreaNo + 1);
        CalcManager.mCalcVector3.y = mScrollObject.transform.position.y;
        CalcManager.mCalcVector3.z = mScrollObject.transform.position.z;

        if(CalcManager.mCalcVector3.x >= mScrollEndAnchor.transform.position.x)
        {
            mScrollObject.ForcingMove(CalcManager.mCalcVector3);
        }

    }

    //左矢印をタッチしたとき
    public void ClickPrevArrow()
    {
        // Targets area mNowAreaNo - 1; the W/2 bound is area 0's position, so from area 0 nothing
        // moves.
        CalcManager.mCalcVector3.x = SingletonCustom<GlobalCameraManager>.Instance.GetWindowWidth() / 2 - SingletonCustom<GlobalCameraManager>.Instance.GetWindowWidth() * (mNowAreaNo - 1);
        CalcManager.mCalcVector3.y = mScrollObject.transform.position.y;
        CalcManager.mCalcVector3.z = mScrollObject.transform.position.z;

        if (CalcManager.mCalcVector3.x <= SingletonCustom<GlobalCameraManager>.Instance.GetWindowWidth() / 2)
        {
            mScrollObject.ForcingMove(CalcManager.mCalcVector3);
        }

    }

    //ロック中でも遊べる
    public void ClickLockButton01()
    {

        // Jumps to area 0 with the same bound check as ClickAreaButton and selects that area for
        // the 3D view.
        CalcManager.mCalcVector3.x = SingletonCustom<GlobalCameraManager>.Instance.GetWindowWidth() / 2 - SingletonCustom<GlobalCameraManager>.Instance.GetWindowWidth() * (0);
        CalcManager.mCalcVector3.y = mScrollObject.transform.position.y;
        CalcManager.mCalcVector3.z = mScrollObject.transform.position.z;

        if (CalcManager.mCalcVector3.x >= mScrollEndAnchor.transform.position.x)
        {
            mScrollObject.ForcingMove(CalcManager.mCalcVector3);

            Main3DObjectManger.SetSelectAreaNo(0);

            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
        }
    }
    
    //ロック中でも遊べる
    public void ClickLockButton02()
    {
        // Same as ClickLockButton01 but for area 1.
        CalcManager.mCalcVector3.x = SingletonCustom<GlobalCameraManager>.Instance.GetWindowWidth() / 2 - SingletonCustom<GlobalCameraManager>.Instance.GetWindowWidth() * (1);
        CalcManager.mCalcVector3.y = mScrollObject.transform.position.y;
        CalcManager.mCalcVector3.z = mScrollObject.transform.position.z;

        if( CalcManager.mCalcVector3.x >= mScrollEndAnchor.transform.position.x )
        {
            mScrollObject.ForcingMove( CalcManager.mCalcVector3 );

            Main3DObjectManger.SetSelectAreaNo( 1 );

            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
        }
    }

    //パックの色選択
    public void ClickPuckSelectButton()
    {
		// Opens the puck select scene with the same fade guard as the other scene changes.
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
		{
			return;
		}

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);


        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.PUCK_SELECT);

    }
}

/*
 * Keeps one root object per scene type under this object and switches between them. NextScene
 * stores the target and starts a fade. LoadScene then closes any dialog and help, sets the ads,
 * and activates or instantiates the target scene. DestroyScene hides the current scene, or fully
 * destroys it if it is the main scene. It also owns one dialog at a time and opens a quit
 * confirmation on Escape outside the main scene, with input and transitions ignored while a fade
 * is running.
 */
using UnityEngine;
using System;

public class SceneManager : SingletonCustom<SceneManager>
{
	public LoadingManager mLoadingManager;						//ローディングマネージャー

    //シーン管理
	public enum SCENE_TYPE
	{
        TITLE,
        STAGE_SELECT,
        MAIN,
        RANKING,
        PUCK_SELECT,
		MAX
    }
    /// <summary>
    /// All three start at TITLE; LoadScene moves now into past and next into now.
    /// </summary>
    private SCENE_TYPE mPastScene;
	private SCENE_TYPE mNowScene;
    private SCENE_TYPE mNextScene;
    /// <summary>
    /// Indexed by SCENE_TYPE, so the order must match the enum up to MAX.
    /// </summary>
    private readonly string[] LOAD_SCENE_NAME = {
		"Scene_Title",
		"Scene_StageSelect",
		"Scene_Main",
		"Scene_Ranking",
		"Scene_PuckSelect"
    };
    private GameObject[] mSceneObjectPref;
	/// <summary>
	/// Cached scene instances: null until first loaded, and the main slot is set back to null when
	/// it is destroyed.
	/// </summary>
	private GameObject[] mSceneObject;

	//ダイアログ
	public Transform mDialogAnchor;								//アンカー
	public GameObject mDialogManagerPref;						//プレハブ
    private DialogManager mDialogManager;						//本体
    /// <summary>
    /// While true, CreateDialog returns without making another dialog.
    /// </summary>
    public bool mDialogCreateFlg;

	void Start()
	{
		mSceneObject = new GameObject[(int)SCENE_TYPE.MAX];
        mSceneObjectPref = new GameObject[(int)SCENE_TYPE.MAX];
        mPastScene = mNowScene = mNextScene = 0;

        for (int i = 0; i < mSceneObjectPref.Length; i++)
        {
            mSceneObjectPref[i] = (GameObject)Resources.Load(LOAD_SCENE_NAME[i]);
		}

        // Puck select is built up front and kept inactive, so a later LoadScene only activates it.
        mSceneObject[(int)SCENE_TYPE.PUCK_SELECT]
        	= Instantiate(mSceneObjectPref[(int)SCENE_TYPE.PUCK_SELECT],
                      transform.position, Quaternion.identity) as GameObject;
        mSceneObject[(int)SCENE_TYPE.PUCK_SELECT].SetActive(false);
        mSceneObject[(int)SCENE_TYPE.PUCK_SELECT].transform.parent = transform;

		// mNowScene is TITLE here, so the title scene is the one shown at start.
		mSceneObject[(int)mNowScene] = Instantiate(mSceneObjectPref[(int)mNowScene],
                                                 transform.position, Quaternion.identity) as GameObject;
		mSceneObject[(int)mNowScene].transform.parent = transform;

		mDialogCreateFlg = false;

		mLoadingManager.STATE_FADE(LoadingManager.FADE_TYPE.IN,false);
    }

	void Update()
	{
		// During a fade, the Escape key is not checked.
		if (mLoadingManager.GetFadeFlg())
		{
			return;
		}

		//BackKeyが押されたとき（メイン画面以外で）
		if (Input.GetKeyDown(KeyCode.Escape) &&
		    (mNowScene != SCENE_TYPE.MAIN))
		{
			//エンド確認ダイアログの出現
			if (Define.IsEnglishLanguage())
			{
				// Both targets are this object, whose GameEnd and CloseDialog methods match the
				// message names.
				SingletonCustom<SceneManager>.Instance.CreateDialog(
					"Do you finish a game?",
					new GameObject[] { this.gameObject,  this.gameObject}, 	//ターゲット
					new string[]{ "GameEnd", "CloseDialog" },				//メッセージ
					new string[]{ "btn_yes", "btn_no" }						//テキスト
					);
			}
			else
			{
				SingletonCustom<SceneManager>.Instance.CreateDialog(
					  "ゲームを終了しますか？",
					  new GameObject[] { this.gameObject, this.gameObject},     //ターゲット
					  new string[] { "GameEnd", "CloseDialog" },                //メッセージ
					  new string[] { "btn_yes", "btn_no" }                      //テキスト
					);				
			}
			
			AdManager.Instance.ShowBead();
		}
	}

	/// <summary>
	/// ゲーム終了してOKを押したらここに来る
	/// </summary>
	public void GameEnd()
	{
		Application.Quit();	
	}

	/// <summary>
	/// 指定したシーンへの遷移を行う
	/// 遷移するシーンはenumを参照
	/// </summary>
	/// <param name="_scene">次に向かうシーン</param>
    public void NextScene(SCENE_TYPE _scene, LoadingManager.FADE_TYPE _type= LoadingManager.FADE_TYPE.OUT)
    {
		// A transition asked for during a fade is dropped, not queued.
		if (mLoadingManager.GetFadeFlg())
		{
			return;
		}

        mNextScene = _scene;
        // The scene is not switched here; LoadScene later reads mNextScene when no explicit scene
        // is passed.
        mLoadingManager.STATE_FADE(_type, true);
		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.GAME );
	}


	/// <summary>
	/// 現在のシーンを削除する
	/// </summary>
    public void DestroyScene(SCENE_TYPE _scene = SCENE_TYPE.MAX)
    {
        // Acts only on the current scene and returns if that scene has no instance.
        if (mSceneObject[(int)mNowScene] == null)
        {
            return;
        }

        //メインは完全削除する
		if (mNowScene == SCENE_TYPE.MAIN)
        {
            // Main is destroyed and its slot nulled, so the next LoadScene builds a fresh copy;
            // other scenes are deactivated and reused.
            Destroy(mSceneObject[(int)mNowScene]);
            mSceneObject[(int)mNowScene] = null;

            Debug.Log("Resources.UnloadUnusedAssets()");
            // Frees assets the destroyed main scene held, then forces a garbage collection.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
        else
        {
            mSceneObject[(int)mNowScene].SetActive(false);
        }
    }

	/// <summary>
	/// 指定のシーンを生成
	/// </summary>
    public void LoadScene(SCENE_TYPE _scene = SCENE_TYPE.MAX)
    {
        // MAX means no explicit scene, so the one stored by NextScene is used.
        if (_scene == SCENE_TYPE.MAX)
        {
            _scene = mNextScene;
        }

		//前のシーンのダイアログ削除
		CloseDialog();
		SingletonCustom<Scene_Help>.Instance.CloseHelp();
		//インタースティシャル広告をセット
		//ただしメインシーンのみ表示しない
		if (_scene != SCENE_TYPE.MAIN)
        {
            AdManager.Instance.ShowInterstitial(0);
		}
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
		AdManager.Instance.ShowRectangle(AdManager.BANNER_POS.TOP, false);
		AdManager.Instance.ShowRectangle(AdManager.BANNER_POS.BOTTOM, false);

		//Fello
		AdManager.Instance.FelloActive(false);

		//前のシーンの更新
		mPastScene = mNowScene;

		//現在のシーンの更新
		mNowScene = mNextScene;

		//シーン呼び出し・生成
		if (mSceneObject[(int)_scene] != null)
		{
			mSceneObject[(int)_scene].SetActive(true);
		}
		else
		{
            mSceneObject[(int)_scene]
                = Instantiate(mSceneObjectPref[(int)_scene],
                              transform.position, Quaternion.identity) as GameObject;
			mSceneObject[(int)_scene].transform.parent = transform;
		}

	}

	//----------------------------------------------
	//ダイアログ
	//----------------------------------------------
	/// <summary>
	/// ダイアログを生成
	/// </summary>
	public void CreateDialog( string _dialogText, /** ダイアログの文章 **/
					          GameObject[] target,/** ダイアログのターゲット **/
					          string[]     _message,/**ダイアログのメッセージ**/
					          string[]     _buttonText,/**ダイアログのボタン**/
                              bool _createFlg=false, /* 強制的にダイアログ削除するか */
		                      float _textSize = -1, /* フォントサイズ変更したい場合*/
						      float offset = 0 , /* ダイアログ位置を変更する場合*/
                               float buttonOffset = 0
					         )
	{
        //createFlg有効の場合：既存のダイアログを閉じる
        if (_createFlg)
        {
            // mDialogManager must already exist from an earlier call, or this dereference fails.
            mDialogManager.CloseDialog();
        }

        //すでにダイアログが生成されている場合は無視する
        if (mDialogCreateFlg)
        {
            return;
        }
		//ダイアログの生成
		CalcManager.mCalcVector3 = CalcManager.mVector3Zero;
		CalcManager.mCalcVector3.y = offset;
		mDialogManager = ( Instantiate(mDialogManagerPref,
                                       mDialogAnchor.position + CalcManager.mCalcVector3,
                                       Quaternion.identity) as GameObject ).GetComponent<DialogManager>();

        //ダイアログに文字列を渡す
		mDialogManager.SetDialogText( _dialogText ,_textSize);

        //ダイアログにメッセージを渡す
        mDialogManager.SetButton( target, _message, _buttonText);

        //親子づけ
        mDialogManager.transform.parent = this.transform;

        //作成フラグ
        this.mDialogCreateFlg = true;
	}

	public void CloseButtonGuard()
	{
		mDialogManager.CloseButtonGuard();
	}

	/// <summary>
	/// ダイアログを削除
	/// </summary>
	public void CloseDialog()
	{
		// The null check lets LoadScene call this before any dialog has been made.
		if(mDialogManager!=null)
		{
			mDialogManager.CloseDialog();
		}
	}



	public void ApplicationQuit()
	{
		Debug.Log("ApplicationQuit");
	}

	/// <summary>
	/// シーン管理はGetまでしか行わない：フェードはシーンマネージャーに持たせる
	/// </summary>
	public bool GetFadeFlg()
	{
		return mLoadingManager.GetFadeFlg();
	}

	public bool CheckNowScene( SCENE_TYPE _scene )
	{
		return (mNowScene == _scene);
	}

}

/*
 * Shows paged help in the language from Define.IsEnglishLanguage. ShowHelp creates that language's
 * help prefab on first use, caches its page list and activates page 0. ClickHelp steps through the
 * pages and closes after the last one, and ClickCloseHelp and CloseHelp hide the current page, the
 * return button and the background. Each call picks the Japanese or English list from the current
 * language setting.
 */
using UnityEngine;

public class Scene_Help : SingletonCustom<Scene_Help>
{
	[SerializeField]
	//ヘルプ内容
	private HelpManager mHelpObjJapanesePref;
	[SerializeField]
	private HelpManager mHelpObjEnglishPref;

	private HelpManager mHelpObjJapanese;
	private HelpManager mHelpObjEnglish;
	private GameObject[] mHelpList;
	private GameObject[] mHelpListEnglish;
	//戻るボタン
	[SerializeField]
	private GameObject mReturnButton;
	[SerializeField]
	//背景
	public GameObject mBackGround;

	//場所指定
	private int mHelpNo;
	private bool mShowHelpFlg;
	
	public void ShowHelp()
	{
		// Every open starts again at the first page.
		mHelpNo = 0;
		mReturnButton.SetActive(true);
		mBackGround.SetActive(true);
		
		//英語設定の場合は別ヘルプにする
		if(Define.IsEnglishLanguage()){
			// Created only once per language and kept as a child of this object; later calls reuse
			// the instance and its cached page list.
			if(!mHelpObjEnglish )
			{
				mHelpObjEnglish = (HelpManager)Instantiate(mHelpObjEnglishPref, this.transform.position, Quaternion.identity);
				mHelpObjEnglish.transform.parent = this.transform;
				mHelpListEnglish = mHelpObjEnglish.GetHelpList();
			}
			mHelpListEnglish[mHelpNo].SetActive(true);
		}else{
			if(!mHelpObjJapanese )
			{
				mHelpObjJapanese = (HelpManager)Instantiate(mHelpObjJapanesePref, this.transform.position, Quaternion.identity);
				mHelpObjJapanese.transform.parent = this.transform;
				mHelpList = mHelpObjJapanese.GetHelpList();
			}
			mHelpList[mHelpNo].SetActive(true);
		}
		mShowHelpFlg = true;
		// Both banners are called with true while help is open; the closing paths call only the
		// top banner with false, and only on the title scene.
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, true );
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );
	}

	public void CloseHelp()
	{
		// Returns when help is not open or when neither language instance exists yet; unlike the
		// click paths, this one leaves mShowHelpFlg set.
		if(!mShowHelpFlg) return;

		if(mHelpObjEnglish == null && mHelpObjJapanese == null){
			return;
		}
		
		//英語設定の場合は別ヘルプにする
		if(Define.IsEnglishLanguage()){
			if(mHelpListEnglish[mHelpNo] != null) mHelpListEnglish[mHelpNo].SetActive(false);
		}else{
			if(mHelpList[mHelpNo] != null) mHelpList[mHelpNo].SetActive(false);
		}
		mReturnButton.SetActive(false);
		mBackGround.SetActive(false);

	}

	public void ClickCloseHelp()
	{
		//英語設定の場合は別ヘルプにする
		if(Define.IsEnglishLanguage()){
			mHelpListEnglish[mHelpNo].SetActive(false);
		}else{
			mHelpList[mHelpNo].SetActive(false);
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK );
		mReturnButton.SetActive(false);
		mBackGround.SetActive(false);
		mShowHelpFlg = false;
		if( SingletonCustom<SceneManager>.Instance.CheckNowScene( SceneManager.SCENE_TYPE.TITLE ) )
		{
			AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, false );
		}
	}
	
	public void ClickHelp()
	{
		//英語設定の場合は別ヘルプにする
		if(Define.IsEnglishLanguage()){
			mHelpListEnglish[mHelpNo].SetActive(false);
			// With three pages, going on from page 2 makes the index 3, which is past Length - 1,
			// so help closes instead; mHelpNo stays at 3 until ShowHelp resets it.
			mHelpNo++;
			if(mHelpNo <= mHelpListEnglish.Length - 1){
				mHelpListEnglish[mHelpNo].SetActive(true);
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK );
			}else{
				mShowHelpFlg = false;
				mReturnButton.SetActive(false);
				mBackGround.SetActive(false);
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK );
				if( SingletonCustom<SceneManager>.Instance.CheckNowScene( SceneManager.SCENE_TYPE.TITLE ) )
				{
					AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, false );
				}
			}
		}else{
			mHelpList[mHelpNo].SetActive(false);
			mHelpNo++;
			if(mHelpNo <= mHelpList.Length-1){
				mHelpList[mHelpNo].SetActive(true);
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK );
			}else{
				mShowHelpFlg = false;
				mReturnButton.SetActive(false);
				mBackGround.SetActive(false);
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK );
				if( SingletonCustom<SceneManager>.Instance.CheckNowScene( SceneManager.SCENE_TYPE.TITLE ) )
				{
					AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, false );
				}
			}
		}
	}
}

/*
 * Runs the puck select screen: it shows the player's point total and the previewed puck's model,
 * price and speed, power and stock bars, and it handles the screen's button callbacks. Two
 * selections are kept apart. mSelectPuckNo is the highlighted, owned puck that PuckStatusManager
 * uses. The active object in SelectPuckManager is the puck being previewed, which may still be
 * locked. Preview-driven steps such as SetStatusBar must run after SetSelectPuckNo. The static
 * scene type must be set before this screen opens so the return button knows where to go.
 */
using UnityEngine;
using System.Collections;

public class Scene_PuckSelect : MonoBehaviour {
	public SelectPuckManager			mSelectPuckManager;
	public NumberSpriteManager			mHavePoint;
	public PuckFrameButton[]			mPuckButton;
	public StatusBarManager				mStatusBarSpeed;
	public StatusBarManager				mStatusBarPower;
	public StatusBarManager				mStatusBarStock;
	public AbilityExplanationManager	mAbilityExplanation;
	public ShopManager					mShopManager;
	public NumberSpriteManager			mPuckPrice;
	//Lockオブジェクト情報
	public GameObject[]					mPuckLockObj;

	/// <summary>
	/// Countdown in seconds; when it reaches 0, Update redraws the point total and resets it to 1.
	/// </summary>
	private float				mHavePuckPointUpdateTime;

	/// <summary>
	/// Number of steps the speed and power ranges are split into when lit segments are counted.
	/// </summary>
	private int					STATUS_BAR_NUM		= 8;

	/// <summary>
	/// Index of the highlighted puck button, which is kept equal to the puck in use.
	/// </summary>
	private int					mSelectPuckNo;

	[SerializeField]
	private tk2dButtonController	mGetPointButton;

	public enum SCENE_TYPE{
		STAGE_SELECT,
		ENDLESS
	}

	/// <summary>
	/// Static, so it keeps its value across scene loads; until SetSceneType is called it is
	/// STAGE_SELECT, the enum's first value.
	/// </summary>
	private static SCENE_TYPE	mSceneType;

	public static void SetSceneType(SCENE_TYPE _type){mSceneType = _type;}

	void Start () {
		for(int i = 0; i < mPuckButton.Length; i++){
			mPuckButton[i].SetButtonNo(i);
			mPuckButton[i].SetSendTarget(gameObject);
		}
		// PuckStatusManager.GetUsePuckNo() must be a valid index into mPuckButton.
		mPuckButton[PuckStatusManager.GetUsePuckNo()].ChangeSelectColor(true);

		mSelectPuckNo = PuckStatusManager.GetUsePuckNo();

		mHavePuckPointUpdateTime	=	0;

		if(AdManager.Instance.IsPlayVideoAd()){
			mGetPointButton.SpriteColor = Color.white;
		}
		else{
			mGetPointButton.SpriteColor = Color.gray;
		}
	}

	public void OnEnable() {
		mHavePoint.SetNumber(GameSaveData.GetPuckPoint().ToString(), -1, NumberSpriteManager.FONT_TYPE.MAX);

		SetStatusBar();
		mSelectPuckManager.SetSelectPuckNo(PuckStatusManager.GetUsePuckNo());
		//パック値段設定
		mPuckPrice.SetNumber(PuckStatusManager.GetPuckStatus(PuckStatusManager.GetUsePuckNo()).mPrice.ToString(), -1, NumberSpriteManager.FONT_TYPE.MAX);
		// This only hides lock objects for unlocked pucks and never shows them again.
		for(int i = 0; i < mPuckLockObj.Length; i++){
			if(GameSaveData.IsPuckUnlock(i+1)){
				mPuckLockObj[i].SetActive(false);
			}
		}
		// Started on every enable, so the ad button's colour keeps tracking video ad availability.
		StartCoroutine(UpdateGetPointButton());
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP);
	}

	/// <summary>
	/// Rechecks once a second; each run starts the next run instead of looping, so the chain ends
	/// when a run finds the object inactive.
	/// </summary>
	private IEnumerator UpdateGetPointButton(){
		if(gameObject.activeSelf){
			yield return new WaitForSeconds(1);
			if(AdManager.Instance.IsPlayVideoAd()){
				mGetPointButton.SpriteColor = Color.white;
			}
			else{
				mGetPointButton.SpriteColor = Color.gray;
			}
			StartCoroutine(UpdateGetPointButton());
		}
	}
	//===============================================
	//ボタンを押した時のコールバック
	public void ClickStartButton() {
		// Clicks are ignored during a scene fade.
		if(SceneManager.Instance.GetFadeFlg())return;
		SceneManager.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT);
		mAbilityExplanation.DirectHideExplanation();
		// Resets the price, preview and bars to the puck in use, so a locked puck being previewed
		// is dropped as the scene changes.
		mPuckPrice.SetNumber(PuckStatusManager.GetPuckStatus(PuckStatusManager.GetUsePuckNo()).mPrice.ToString(), -1, NumberSpriteManager.FONT_TYPE.MAX);
		mSelectPuckManager.SetSelectPuckNo(PuckStatusManager.GetUsePuckNo());
		SetStatusBar();
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
	}
	//戻るボタン
	public void ClickReturnButton() {
		if(SceneManager.Instance.GetFadeFlg())return;
		switch(mSceneType){
		case	SCENE_TYPE.STAGE_SELECT	:	SceneManager.Instance.NextScene(SceneManager.SCENE_TYPE.STAGE_SELECT, LoadingManager.FADE_TYPE.OUT);	break;
		case	SCENE_TYPE.ENDLESS		:	SceneManager.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT);	break;
		}
		mAbilityExplanation.DirectHideExplanation();
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
	}
	//ショップボタン
	public void ClickShopButton() {
		if(SceneManager.Instance.GetFadeFlg())return;
		AdManager.Instance.PlayVideoAd();
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
	}
	//パックフレーム
	public void ClickPuckFrame(int _no) {
		// _no arrives one higher than the puck index, and this makes it 0-based before any check.
		_no--;
		if(SceneManager.Instance.GetFadeFlg())return;
		// Puck 0 counts as unlocked. The first tap on a locked puck only previews it; a second tap
		// on the puck already previewed opens the buy dialog (for example, previewing puck 2 and
		// tapping 2 again).
		if(!GameSaveData.IsPuckUnlock(_no) && _no != 0){
			if(mSelectPuckManager.GetSelectPuckNo() == _no){
				if(Define.IsEnglishLanguage()){
					// Yes sends ClickBuyPuck to this object; No sends CloseDialog with a null
					// target.
					SceneManager.Instance.CreateDialog("Need "+PuckStatusManager.GetPuckStatus(_no).mPrice.ToString()+"SP"+System.Environment.NewLine+" to the release."+System.Environment.NewLine+"Do you want"+System.Environment.NewLine+"to buy puck?",
					                                   new GameObject[]{gameObject,null},new string[]{"ClickBuyPuck", "CloseDialog"},new string[]{"btn_yes","btn_no"});
				}
				else{
					SceneManager.Instance.CreateDialog(PuckStatusManager.GetPuckStatus(_no).mPrice.ToString()+"SPで"
				                                  +System.Environment.NewLine+"パックを購入しますか？",new GameObject[]{gameObject,null},new string[]{"ClickBuyPuck", "CloseDialog"}
				                               ,new string[]{"btn_yes","btn_no"});
				}
			}
		}
		else{
			Debug.Log("Puck UnLock");
			// For an unlocked puck, the highlight and the in-use number both move to it.
			mPuckButton[mSelectPuckNo].ChangeSelectColor(false);
			mPuckButton[_no].ChangeSelectColor(true);
			mSelectPuckNo = _no;
			PuckStatusManager.SetUsePuckNo(_no);
		}
		// This runs in both branches, so a locked puck's price and bars are shown while it is
		// previewed.
		mPuckPrice.SetNumber(PuckStatusManager.GetPuckStatus(_no).mPrice.ToString(), -1, NumberSpriteManager.FONT_TYPE.MAX);
		// Hides the explanation for the previously previewed puck before the preview switches.
		mAbilityExplanation.ShowExplanation(false, mSelectPuckManager.GetSelectPuckNo());
		mSelectPuckManager.SetSelectPuckNo(_no);
		SetStatusBar();
	}
	private void SetStatusBar() {
		// Lights i segments, where i is the first step whose threshold MIN+step*i is above the
		// stat. Example: with a range of 0 to 80 the step is 10, so speed 25 fails at 0, 10 and 20
		// and stops at i=3.
		for(int i = 0; i < STATUS_BAR_NUM+2; i++){
			if(PuckStatusManager.GetPuckStatus(mSelectPuckManager.GetSelectPuckNo()).mSpeed <
				PuckStatusManager.PUCK_SPEED_MIN+(PuckStatusManager.PUCK_SPEED_MAX-PuckStatusManager.PUCK_SPEED_MIN)/STATUS_BAR_NUM*i){
				mStatusBarSpeed.SetStatusBar(i);
				break;
			}
		}
		for(int i = 0; i < STATUS_BAR_NUM+2; i++){
			if(PuckStatusManager.GetPuckStatus(mSelectPuckManager.GetSelectPuckNo()).mPower <
				PuckStatusManager.PUCK_POWER_MIN+(PuckStatusManager.PUCK_POWER_MAX-PuckStatusManager.PUCK_POWER_MIN)/STATUS_BAR_NUM*i){
				mStatusBarPower.SetStatusBar(i);
				break;
			}
		}
		// The stock value is used directly as the number of lit segments.
		mStatusBarStock.SetStatusBar(PuckStatusManager.GetPuckStatus(mSelectPuckManager.GetSelectPuckNo()).mStock);
	}
	//能力値確認のボタン
	public void ClickAbilityButton() {
		// Toggles the explanation for the previewed puck, but not while
		// mAbilityExplanation.IsExpand() is true.
		if(SceneManager.Instance.GetFadeFlg() || mAbilityExplanation.IsExpand())return;
		mAbilityExplanation.ShowExplanation(!mAbilityExplanation.IsShow(), mSelectPuckManager.GetSelectPuckNo());
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
	}
	/// <summary>
	/// Buys the previewed puck (the SelectPuckManager index), not mSelectPuckNo.
	/// </summary>
	public void ClickBuyPuck() {
		if(SceneManager.Instance.GetFadeFlg())return;
		Debug.Log("ClickBuyPuck");
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
		//所持金でパックが買えるかチェック
		if(GameSaveData.GetPuckPoint() < PuckStatusManager.GetPuckStatus(mSelectPuckManager.GetSelectPuckNo()).mPrice){
			Debug.Log("No Money");
			if(Define.IsEnglishLanguage()){
				SceneManager.Instance.CreateDialog("Do not have enough SP!"+System.Environment.NewLine+"※ Let earn the SP using"+System.Environment.NewLine+"a reward or play, the"+System.Environment.NewLine+"endless!",new GameObject[1], new string[]{"CloseDialog"}, new string[]{"btn_yes"}, true);
			}
			else{
				SceneManager.Instance.CreateDialog("SPが足りません",new GameObject[1], new string[]{"CloseDialog"}, new string[]{"btn_yes"}, true);
			}
			return;
		}
		if(Define.IsEnglishLanguage()){
			SceneManager.Instance.CreateDialog("purchased a puck",new GameObject[1], new string[]{"CloseDialog"}, new string[]{"btn_yes"}, true);
		}
		else{
			SceneManager.Instance.CreateDialog("パックを購入しました",new GameObject[1], new string[]{"CloseDialog"}, new string[]{"btn_yes"}, true);
		}
		// Deducts the price, marks the puck owned, makes it the puck in use and hides its lock
		// object; the -1 follows the lock array offset.
		GameSaveData.ReducePuckPoint(PuckStatusManager.GetPuckStatus(mSelectPuckManager.GetSelectPuckNo()).mPrice);
		GameSaveData.OpenPuck(mSelectPuckManager.GetSelectPuckNo());
		PuckStatusManager.SetUsePuckNo(mSelectPuckManager.GetSelectPuckNo());
		mPuckLockObj[mSelectPuckManager.GetSelectPuckNo()-1].SetActive(false);

		mHavePoint.SetNumber(GameSaveData.GetPuckPoint().ToString(), -1, NumberSpriteManager.FONT_TYPE.MAX);

		// Moves the highlight from the old puck in use to the one just bought.
		mPuckButton[mSelectPuckNo].ChangeSelectColor(false);

		mPuckButton[mSelectPuckManager.GetSelectPuckNo()].ChangeSelectColor(true);

		mSelectPuckNo = mSelectPuckManager.GetSelectPuckNo();
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
	}

	public void Update() {
		// The A key adds the video reward amount of points; the display catches up within a second
		// through the timer.
		if(Input.GetKeyDown(KeyCode.A)){
			GameSaveData.AddPuckPoint(Define.REWARD_VIDEO_AD);
		}
		mHavePuckPointUpdateTime	-=	Time.deltaTime;
		//所持金
		if(mHavePuckPointUpdateTime <= 0){
			mHavePoint.SetNumber(GameSaveData.GetPuckPoint().ToString(), -1, NumberSpriteManager.FONT_TYPE.MAX);
			mHavePuckPointUpdateTime	=	1.0f;
		}
	}
	/// <summary>
	/// Redraws the point total at once, without waiting for the timer.
	/// </summary>
	public void UpdateTapjoyPoint() {
		mHavePoint.SetNumber(GameSaveData.GetPuckPoint().ToString(), -1, NumberSpriteManager.FONT_TYPE.MAX);
	}
}

/*
 * Each time it is enabled, bounces the failed-result panel in from the anchor's height and shows
 * ads; its buttons go to stage select or the main scene, ignoring taps during a fade.
 */
using UnityEngine;

public class ResultFailedManager : MonoBehaviour {

	public GameObject mMoveObj;
	public Transform mMoveAnchor;

	public float MOVE_TIME = 2.0f;

	public void OnEnable()
	{
		// MoveFrom starts mMoveObj at the anchor's y and eases it back to its placed position over
		// MOVE_TIME seconds.
		iTween.MoveFrom(mMoveObj, iTween.Hash(iTween.PARAM_LIST.Y, mMoveAnchor.position.y, iTween.PARAM_LIST.TIME, MOVE_TIME , iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutBounce));
		Debug.Log ("ResultFailedManager");
		AdManager.Instance.ShowBanner (AdManager.BANNER_POS.TOP, true);
		AdManager.Instance.ShowRectangle (AdManager.BANNER_POS.BOTTOM, true);
		AdManager.Instance.ShowInterstitial (1);
	}

	public void ClickSteseleButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;

		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.STAGE_SELECT, LoadingManager.FADE_TYPE.OUT);
	}

	public void ClickRetryButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;

		Scene_Main.gsOmitStartDirectionFlg = true;
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT);
	}
}

/*
 * Ranking screen state: resuming shows the top and bottom banners, and each button handler does
 * nothing while a scene fade is running. Otherwise a handler opens achievements, opens a
 * leaderboard or returns to the title, and each handler plays the confirm sound.
 */
using UnityEngine;

public class Scene_Ranking : StateBaseClass {
	public override void Init() {

	}

	public override void Resume() {
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP);
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM);
	}

	public void ClickTrophyButton() {
		if(SceneManager.Instance.GetFadeFlg())return;
		GoogleManager.instance.ShowAchivement();
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
	}

	public void ClickEndlessRankingButton() {
		if(SceneManager.Instance.GetFadeFlg())return;
		GoogleManager.instance.ShowLeaderBoard(GameSaveData.ENDLESS_DATA_LEADER_BOARD_NO);
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
	}
	/// <summary>
	/// Uses the same leaderboard number as the button above, so both buttons open the same board.
	/// </summary>
	public void ClickEndlessRankingButton2() {
		if(SceneManager.Instance.GetFadeFlg())return;
		GoogleManager.instance.ShowLeaderBoard(GameSaveData.ENDLESS_DATA_LEADER_BOARD_NO);
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
	}

	public void ClickReturnButton() {
		if(SceneManager.Instance.GetFadeFlg())return;
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
		SceneManager.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT);
	}
}

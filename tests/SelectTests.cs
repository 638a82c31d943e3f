using System;
using UnityEngine;
using Xunit;

// Stage select and puck select.
public class SelectTests
{
	/// <summary>
	/// Counts the rank star sprites that are shown; an empty mRankSprite gives 0.
	/// </summary>
	static int ActiveStars(StageButton button)
	{
		int n = 0;
		foreach (tk2dSprite star in button.mRankSprite) if (star.gameObject.activeSelf) n++;
		return n;
	}

	static float AreaX() { return Session.One<Scene_StageSelect>().mScrollObject.transform.position.x; }

	[Fact]
	public void StageButtonsShowStarsAndLocks_AreasScrollByButtonsArrowsLocksAndDrags()
	{
		using (Session game = new Session())
		{
			// Stage 0 gets 3 stars and stage 1 gets 1, so area 0 totals 3 + 1 = 4, as the star
			// count below expects.
			GameSaveData.SaveMapData(0, 0, 3);
			GameSaveData.SaveMapData(0, 1, 1);
			game.Run("wait 1", "tap ClickStartButton", "wait 1.5");
			// The indices below assume FindObjectsOfType returns the buttons in stage order, 30
			// per area (0-29, 30-59, 60-89).
			UnityEngine.Object[] buttons = UnityEngine.Object.FindObjectsOfType(typeof(StageButton));
			Assert.Equal(90, buttons.Length);
			Assert.Equal(3, ActiveStars((StageButton)buttons[0]));
			Assert.Equal(1, ActiveStars((StageButton)buttons[1]));
			Assert.False(((StageButton)buttons[7]).mLockSprite.activeSelf);
			Assert.True(((StageButton)buttons[8]).mLockSprite.activeSelf);
			Assert.True(((StageButton)buttons[30]).mLockSprite.activeSelf);
			Scene_StageSelect select = Session.One<Scene_StageSelect>();
			Assert.Equal(4, select.mAreaStarNumText[0].GetNumber(0));
			Assert.True(select.mAreaLock[0].activeSelf);

			game.Run("tap ClickAreaButton 2", "wait 1.5");
			// Area n rests at x = 320 - 640 * n: area 0 at 320, area 1 at -320, area 2 at -960.
			Assert.Equal(-320, AreaX(), 1);
			Assert.Equal(1, Main3DObjectManger.GetSelectAreaNo());
			game.Run("tap ClickNextArrow", "wait 1.5");
			Assert.Equal(-960, AreaX(), 1);
			Assert.Equal(2, Main3DObjectManger.GetSelectAreaNo());
			// ClickLockButton01 brings the scroll back to area 0, the same place the previous
			// arrow alone would reach.
			game.Run("tap ClickPrevArrow", "wait 1.5", "tap ClickLockButton01", "wait 1.5");
			Assert.Equal(320, AreaX(), 1);
			Assert.Equal(0, Main3DObjectManger.GetSelectAreaNo());
			// A drag of -300 from area 0 snaps to area 1 (-320) rather than stopping at 20.
			game.Run("drag AreaScroll -300 0", "wait 1.5");
			Assert.Equal(-320, AreaX(), 1);
			Assert.Equal(1, Main3DObjectManger.GetSelectAreaNo());

			// A lock of another area's page lies off the screen: the stage chosen is played in area 1.
			game.Run("tap ClickAreaButton 1", "wait 1.5", "tap ClickStageSelectButton 1", "wait 1", "tap ClickLockButton02", "wait 1.5",
				"tap ClickPreviewYes", "wait 1.5", "tap ClickStartButton", "wait 6");
			Assert.Equal(0, Main3DObjectManger.GetSelectAreaNo());
			Assert.Contains("audio: play MAIN_00", game.Output());
		}
	}

	[Fact]
	public void TheNextAreaOpensAtSixtyStarsInTheAreaBefore()
	{
		using (Session game = new Session())
		{
			// 19 * 3 + 2 = 59 stars in area 0, one short of the 60 that opens area 1.
			for (int i = 0; i < 19; i++) GameSaveData.SaveMapData(0, i, 3);
			GameSaveData.SaveMapData(0, 19, 2);
			game.Run("wait 1", "tap ClickStartButton", "wait 1.5");
			Assert.True(Session.One<Scene_StageSelect>().mAreaLock[0].activeSelf);
			// The scene is left and entered again, so the checks below read the screen built with
			// 60 stars.
			game.Run("tap ClickReturnTitle", "wait 1.5");
			GameSaveData.SaveMapData(0, 19, 3);
			game.Run("tap ClickStartButton", "wait 1.5");
			Scene_StageSelect select = Session.One<Scene_StageSelect>();
			Assert.False(select.mAreaLock[0].activeSelf);
			Assert.True(select.mAreaLock[1].activeSelf);
			UnityEngine.Object[] buttons = UnityEngine.Object.FindObjectsOfType(typeof(StageButton));
			// Stage 30 is the first of area 1 and opens with it, while stage 60 stays behind area
			// 2's lock.
			Assert.False(((StageButton)buttons[30]).mLockSprite.activeSelf);
			Assert.True(((StageButton)buttons[60]).mLockSprite.activeSelf);
		}
	}

	[Fact]
	public void ATapOnAStageOpensItsPreview_NoClosesYesGoesToPuckSelect_ADragIsNoTap()
	{
		using (Session game = new Session())
		{
			// A 70-unit drag that starts on a stage button scrolls and must not open the preview.
			game.Run("wait 1", "tap ClickStartButton", "wait 1.5", "drag StageButton1 70 0", "wait 1");
			Scene_StageSelect select = Session.One<Scene_StageSelect>();
			Assert.False(select.mStagePreview.activeSelf);
			// Stage button numbers start at 1 and map numbers at 0, so button 2 selects map 1.
			game.Run("wait 1", "tap ClickStageSelectButton 2");
			Assert.True(select.mStagePreview.activeSelf);
			Assert.Equal(1, Main3DObjectManger.GetSelectMapNo());
			// While the preview is open, neither the drag nor the area button moves the scroll,
			// which stays at area 0 (320).
			game.Run("drag AreaScroll -300 0", "tap ClickAreaButton 3", "wait 1");
			Assert.Equal(320, AreaX(), 1);
			game.Run("tap ClickPreviewNo");
			Assert.False(select.mStagePreview.activeSelf);
			game.Run("tap ClickStageSelectButton 3", "tap ClickPreviewYes", "wait 1.5");
			Assert.Equal("Scene_PuckSelect", game.Scene);
			Assert.Equal(2, Main3DObjectManger.GetSelectMapNo());

			// Puck select entered from stage select returns to stage select, not to the title.
			game.Run("tap ClickReturnButton", "wait 1.5", "tap ClickPuckSelectButton", "wait 1.5");
			Assert.Equal("Scene_PuckSelect", game.Scene);
			game.Run("tap ClickReturnButton", "wait 1.5", "tap ClickReturnTitle", "wait 1.5");
			Assert.Equal("Scene_Title", game.Scene);
		}
	}

	/// <summary>
	/// Counts the status bar segments that are shown.
	/// </summary>
	static int ActiveBars(StatusBarManager bar)
	{
		int n = 0;
		foreach (tk2dSpriteController b in bar.mStatusBar) if (b.gameObject.activeSelf) n++;
		return n;
	}

	[Fact]
	public void AnOwnedPuckIsUsed_FramesBarsAndPriceFollow_ThePuckTurnsByItselfAndByDragging()
	{
		using (Session game = new Session())
		{
			// Puck frames are numbered from 1, so frame 11 uses puck 10.
			GameSaveData.OpenPuck(10);
			game.Run("wait 1", "tap ClickEndlessButton", "wait 1.5", "tap ClickPuckFrame 11", "wait 1");
			Scene_PuckSelect select = Session.One<Scene_PuckSelect>();
			Assert.Equal(10, PuckStatusManager.GetUsePuckNo());
			Assert.Equal(0.58f, select.mPuckButton[10].GetComponent<tk2dButtonController>().ColorG, 2);
			Assert.Equal(Color.white, select.mPuckButton[0].GetComponent<tk2dButtonController>().SpriteColor);
			// The four price digits are joined as text and parsed, e.g. 2, 0, 0, 0 gives 2000.
			Assert.Equal(2000, int.Parse(select.mPuckPrice.GetNumber(0) + "" + select.mPuckPrice.GetNumber(1) + select.mPuckPrice.GetNumber(2) + select.mPuckPrice.GetNumber(3)));
			Assert.Equal(7, ActiveBars(select.mStatusBarSpeed));
			Assert.Equal(2, ActiveBars(select.mStatusBarStock));
			Assert.Equal(1, select.mStatusBarStock.mStatusBar[1].ColorA);
			Assert.True(select.mSelectPuckManager.mSelectPuckObj[10].activeSelf);

			Quaternion before = select.mSelectPuckManager.transform.rotation;
			// Left alone, the shown puck turns by itself.
			game.Run("wait 0.5");
			Assert.NotEqual(before.eulerAngles, select.mSelectPuckManager.transform.rotation.eulerAngles);
			game.Run("drag SelectPuckHit 0 90");
			// After a drag, the turning stops, so the angle is the same half a second later.
			Vector3 turned = select.mSelectPuckManager.transform.rotation.eulerAngles;
			game.Run("wait 0.5");
			Assert.Equal(turned, select.mSelectPuckManager.transform.rotation.eulerAngles);

			game.Run("tap ClickPuckFrame 1");
			Assert.Equal(0, PuckStatusManager.GetUsePuckNo());
			Assert.Equal(2, ActiveBars(select.mStatusBarSpeed));
			Assert.Equal(0, ActiveBars(select.mStatusBarStock));
		}
	}

	[Fact]
	public void ALockedPuckShowsFirstThenAsksToBuy_WithoutEnoughSpItSaysSo_WithEnoughItIsBoughtAndUsed()
	{
		using (Session game = new Session())
		{
			// The first tap on a locked puck only displays it; the puck in use stays 0 and no
			// dialog opens.
			game.Run("wait 1", "tap ClickEndlessButton", "wait 1.5", "tap ClickPuckFrame 3");
			Scene_PuckSelect select = Session.One<Scene_PuckSelect>();
			Assert.Equal(2, select.mSelectPuckManager.GetSelectPuckNo());
			Assert.Equal(0, PuckStatusManager.GetUsePuckNo());
			Assert.DoesNotContain("dialog:", game.Output());
			game.Run("tap ClickPuckFrame 3", "tap ClickClose", "tap ClickPuckFrame 3");
			Assert.Contains("dialog: Need 500SP", game.Output());
			game.Run("tap ClickBuyPuck");
			Assert.Contains("dialog: Do not have enough SP!", game.Output());
			Assert.False(GameSaveData.IsPuckUnlock(2));
			game.Run("tap ClickClose");

			// Starting from no SP, 520 added minus the 500 price leaves 20.
			GameSaveData.AddPuckPoint(520);
			game.Run("tap ClickPuckFrame 3", "tap ClickBuyPuck");
			Assert.Contains("dialog: purchased a puck", game.Output());
			Assert.Equal(20, GameSaveData.GetPuckPoint());
			Assert.True(GameSaveData.IsPuckUnlock(2));
			Assert.Equal(2, PuckStatusManager.GetUsePuckNo());
			// Puck 0 has no lock object, so lock object i belongs to puck i + 1: the bought puck 2
			// is [1], and puck 3 is still locked at [2].
			Assert.False(select.mPuckLockObj[1].activeSelf);
			Assert.True(select.mPuckLockObj[2].activeSelf);
		}
	}

	[Fact]
	public void AbilityTextShowsAndHides_StartShopReturnAndTheSpKey()
	{
		using (Session game = new Session())
		{
			// The language must be set before the text is shown; it is read when the text appears.
			game.Language("en_US.UTF-8");
			game.Run("wait 1", "tap ClickEndlessButton", "wait 1.5", "tap ClickPuckFrame 3", "tap ClickAbilityButton", "wait 0.1");
			AbilityExplanationManager ability = Session.One<Scene_PuckSelect>().mAbilityExplanation;
			// 0.1 s into the 0.5 s animation the panel is still moving; only after the full time
			// is it shown or hidden.
			Assert.Equal(1, ability.transform.localScale.z);
			game.Run("wait 0.4");
			Assert.True(ability.IsShow());
			// Once shown, the text is not scaled by its parent.
			Assert.Equal(Vector3.one, ability.mExplanationText.transform.lossyScale);
			Assert.StartsWith("Reft spins", ability.mExplanationText.text);
			game.Run("tap ClickAbilityButton", "wait 0.1");
			Assert.Equal(1, ability.transform.localScale.z);
			game.Run("wait 0.4");
			Assert.False(ability.IsShow());
			Assert.Equal(0, ability.transform.localScale.x);
			game.Language("ja_JP.UTF-8");
			game.Run("tap ClickPuckFrame 9", "tap ClickAbilityButton", "wait 0.5");
			Assert.StartsWith("壊れるオブジェクト", ability.mExplanationText.text);

			game.Run("tap ClickShopButton", "key A", "key A");
			Assert.Contains("AdManager: no video ad is ready", game.Output());
			Assert.Equal(200, GameSaveData.GetPuckPoint());
			tk2dButtonController shop = Session.Find<tk2dButtonController>("ClickShopButton");
			Assert.Equal(Color.gray, shop.SpriteColor);
			// The button must pick up the ad becoming ready within the 1.1 s wait, greying out
			// again while none is ready.
			AdManager.Instance.SetVideoAdReady(true);
			game.Run("wait 1.1");
			Assert.Equal(Color.white, shop.SpriteColor);
			game.Run("tap ClickShopButton");
			Assert.Contains("AdManager: video ad plays", game.Output());
			Assert.Equal(200, GameSaveData.GetPuckPoint());

			// Puck select entered from the endless button returns to the title.
			game.Run("tap ClickReturnButton", "wait 1.5");
			Assert.Equal("Scene_Title", game.Scene);
			game.Run("tap ClickStartButton", "wait 1.5", "tap ClickPuckSelectButton", "wait 1.5", "tap ClickReturnButton", "wait 1.5");
			Assert.Equal("Scene_StageSelect", game.Scene);
			game.Run("tap ClickPuckSelectButton", "wait 1.5", "tap ClickStartButton", "wait 1.5");
			Assert.Equal("Scene_Main", game.Scene);
		}
	}
}

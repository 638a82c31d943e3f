/*
 * Plays endless mode through a Session and checks the scene objects, saved data and printed
 * output. Each test sets saved values such as the record or the help flag, then Start leads from
 * the title into a running endless stage, and command lines such as wait, tap, drag and goal move
 * the game on. Start saves the endless stage between opening the endless screen and tapping start,
 * so the run begins at that stage. Number reads a number display back as text.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Endless mode.
public class EndlessTests
{
	/// <summary>
	/// Reads one digit per index and stops at the first index whose transform is the display's own,
	/// so a display of 13 yields "1" then "3", which is "13".
	/// </summary>
	static string Number(NumberSpriteManager number)
	{
		string text = "";
		for (int i = 0; number.GetTransform(i) != number.transform; i++) text += number.GetNumber(i);
		return text;
	}

	// Title → endless → puck select → start, at the given endless stage (from 0).
	static Scene_Main Start(Session game, int stage = 0)
	{
		// One second brings the title up before the endless button is tapped, and 1.5 seconds
		// bring the endless screen up.
		game.Run("wait 1", "tap ClickEndlessButton", "wait 1.5");
		GameSaveData.SaveEndlessNowData(stage);
		game.Run("tap ClickStartButton", "wait 3");
		return Session.One<Scene_Main>();
	}

	[Fact]
	public void TheFirstEndlessStageWaitsForItsHelp_ShowsItsNumberAndRecord_AndIsBuiltWithSideObjects()
	{
		using (Session game = new Session())
		{
			// The record of 7 is saved before starting, so the record display reads "7" below.
			GameSaveData.SaveEndlessClearData(7);
			Scene_Main main = Start(game);
			Assert.True(Scene_Main.mEndlessFlg);
			Assert.NotNull(Player.Find("EndlessHelp_English"));
			// After two seconds the help is still open and no bumper exists, though the four sides
			// do, so the stage waits for the help to close.
			game.Run("wait 2");
			Assert.Empty(Object.FindObjectsOfType(typeof(MainObjectBumper)));
			Assert.Equal(4, Object.FindObjectsOfType(typeof(MainObjectSide)).Length);
			Assert.Equal("1", Number(main.mEndlessStageNum));
			Assert.Equal("7", Number(main.mEndlessStageMaxNum));
			// Closing the help builds the stage and records both the help as shown and a first
			// play.
			game.Run("tap ClickCloseEndlessHelpc", "wait 1");
			Assert.Single(Object.FindObjectsOfType(typeof(MainObjectBumper)));
			Assert.Single(Object.FindObjectsOfType(typeof(MainObjectTargetPuck)));
			Assert.Equal(4, MainPuckManager.Instance.GetStockPuckNum());
			Assert.True(GameSaveData.IsAlreadyShowEndlessHelp());
			Assert.Equal(1, GameSaveData.GetEndlessPlayNum());
		}
	}

	[Fact]
	public void ObjectCountAndKindsGrowWithTheStage_OneGearJumpTunnelAndWarpAtMost_TheyMoveFromStage46()
	{
		using (Session game = new Session())
		{
			// With the help already marked as shown, the stage starts without waiting for it.
			GameSaveData.ShowEndlessHelp();
			Start(game, 2);
			MainStageManager stage = Session.One<MainStageManager>();
			// Each pair is an endless stage index and the number of objects CreateEndlessStage
			// makes for it; stage 16 gives 3, and every stage from 51 on gives 5.
			int[,] counts = { { 0, 1 }, { 3, 1 }, { 4, 2 }, { 16, 3 }, { 31, 4 }, { 51, 5 }, { 60, 5 }, { 70, 5 }, { 80, 5 }, { 90, 5 } };
			bool moved = false;
			for (int i = 0; i < counts.GetLength(0); i++)
			{
				// Objects that exist before the build are set aside, so only the new ones are
				// counted.
				HashSet<Object> before = new HashSet<Object>(Object.FindObjectsOfType(typeof(MainObjectBase)));
				stage.CreateEndlessStage(0, counts[i, 0]);
				game.Run("wait 3");
				List<MainObjectBase> made = new List<MainObjectBase>();
				foreach (Object o in Object.FindObjectsOfType(typeof(MainObjectBase))) if (!before.Contains(o)) made.Add((MainObjectBase)o);
				Assert.Equal(counts[i, 1], made.Count);
				Assert.IsType<MainObjectBumper>(made[0]);
				int gears = 0, jumps = 0, tunnels = 0, warps = 0;
				foreach (MainObjectBase o in made)
				{
					if (o is MainObjectRoll) gears++;
					if (o is MainObjectJump) jumps++;
					if (o is MainObjectTunnel) tunnels++;
					if (o is MainObjWarpZone) warps++;
					// Below stage 46 every new object stands still; from 46 on, at least one must
					// move, which is checked once after the loop.
					if (counts[i, 0] < 46) Assert.Equal(Vector3.zero, o.rigidbody.velocity);
					else moved |= o.rigidbody.velocity != Vector3.zero;
					if (counts[i, 0] <= 6) Assert.True(o is MainObjectPole || o is MainObjectBumper);
				}
				// Warp zones come only in pairs, and there is at most one gear, one jump and one
				// tunnel.
				Assert.True(gears <= 1 && jumps <= 1 && tunnels <= 1 && (warps == 0 || warps == 2));
			}
			Assert.True(moved);
		}
	}

	[Fact]
	public void AClearRemovesTheStageAndBuildsTheNext_EveryFifthStageReloadsInTheNextAreasColours()
	{
		using (Session game = new Session())
		{
			GameSaveData.ShowEndlessHelp();
			Scene_Main main = Start(game, 3);
			game.Run("wait 3.5");
			MainObjectTargetPuck target = Session.One<MainObjectTargetPuck>();
			MainObjectBumper bumper = Session.One<MainObjectBumper>();
			// A shot followed by the target entering the goal clears stage 3, and the old target
			// and bumper are both gone afterwards.
			game.Run("drag MyPuck 0 -150", "goal 1", "wait 2");
			Assert.True(target == null);
			Assert.True(bumper == null);
			Assert.Equal(4, GameSaveData.LoadEndlessNowData());
			string output = game.Output();
			Assert.Contains("audio: play OBJ_DELETE_01", output);
			Assert.Contains("audio: play NEXT_TEXT", output);
			Assert.True(main.mEndlessNextStage.mNextText[0].gameObject.activeSelf);
			game.Run("wait 3");
			Assert.Equal("5", Number(main.mEndlessStageNum));
			Assert.NotNull(Session.One<MainObjectTargetPuck>());
			Assert.Equal("btn_pause_01", main.mPauseBtn.TextureName);

			// Clearing stage 4, the fifth, reloads the whole scene in area 1 with the second pause
			// button, and the new stage shows "6".
			game.Run("drag MyPuck 0 -150", "goal 1", "wait 6");
			Assert.True(main == null);
			main = Session.One<Scene_Main>();
			Assert.Equal(1, Scene_Main.GetEndlessAreaNum());
			Assert.Equal("btn_pause_02", main.mPauseBtn.TextureName);
			Assert.Equal("6", Number(main.mEndlessStageNum));
			Assert.NotNull(Session.One<MainObjectTargetPuck>());
			// Reading the output here leaves only what the next clear prints for the check below.
			game.Output();
			game.Run("drag MyPuck 0 -150", "goal 1", "wait 2");
			output = game.Output();
			Assert.Contains("audio: play AREA02_DELETE", output);
			Assert.DoesNotContain("AREA01_DELETE", output);
		}
	}

	[Fact]
	public void AFailedRunSavesANewRecordSubmitsItPaysTenSpAStage_RetryTitleRecordAndThePauseMenu()
	{
		using (Session game = new Session())
		{
			GameSaveData.ShowEndlessHelp();
			GameSaveData.SaveEndlessClearData(9);
			Scene_Main main = Start(game, 12);
			game.Run("wait 3.5", "tap ClickMenuButton");
			Assert.Equal("9", Number(main.mEndlessMenuObject.mEndlessStageMax));
			Assert.Equal("13", Number(main.mEndlessMenuObject.mEndlessStageNum));
			Assert.Null(Player.Find("ClickSteseleButton"));
			game.Run("tap ClickHelpButton");
			Assert.NotNull(Player.Find("EndlessHelp_English"));
			game.Run("tap ClickCloseEndlessHelpc", "tap ClickResumeButton");
			game.Output();
			// Five shots that end at rest use up the stock of 4 and the puck in play, so the run
			// fails.
			for (int i = 0; i < 5; i++) game.Run("drag MyPuck 0 -150", "rest", "wait 3.5");
			game.Run("wait 3");
			string output = game.Output();
			// The run cleared stages 0 to 11, so 12 is submitted, saved over the record of 9, and
			// paid as 12 × 10 = 120 SP.
			Assert.Contains("GooglePlayGames: submit leaderboard 0 score 12", output);
			Assert.Contains("GooglePlayGames: unlock achievement ENDLESS_CLEAR_10", output);
			Assert.Equal(12, GameSaveData.LoadEndlessClearData());
			Assert.Equal(120, GameSaveData.GetPuckPoint());
			Assert.True(main.mResultEndlessFailedObject.mTextNewRecord.gameObject.activeSelf);

			game.Run("tap ClickRecoedButton");
			Assert.Contains("GooglePlayGames: show leaderboard 0", game.Output());
			game.Run("tap ClickRetryButton", "wait 3");
			Assert.Equal(0, GameSaveData.LoadEndlessNowData());
			Assert.Equal("Scene_Main", game.Scene);
			game.Run("wait 2");
			for (int i = 0; i < 5; i++) game.Run("drag MyPuck 0 -150", "rest", "wait 3.5");
			game.Run("wait 3");
			// A failure at stage 0 sets no record: the new-record text stays hidden and the record
			// stays 12.
			Assert.False(Session.One<ResultEndlessFailedManager>().mTextNewRecord.gameObject.activeSelf);
			Assert.Equal(12, GameSaveData.LoadEndlessClearData());
			game.Run("tap ClickTitleButton", "wait 1.5");
			Assert.Equal("Scene_Title", game.Scene);
		}
	}

	[Fact]
	public void TheEndlessClearResultShowsItsStageNumber_TitleAndNextWork()
	{
		using (Session game = new Session())
		{
			GameSaveData.ShowEndlessHelp();
			Scene_Main main = Start(game, 7);
			game.Run("wait 3");
			// The clear result is switched on directly instead of being reached by play; three
			// seconds let its digits show, with an alpha of 1.
			main.mResultEndlessClearObject.gameObject.SetActive(true);
			game.Run("wait 3");
			Assert.Equal("7", Number(main.mResultEndlessClearObject.mStageNum[1]));
			Assert.Equal(1, main.mResultEndlessClearObject.mStageNum[1].GetTransform(0).GetComponent<tk2dSpriteController>().ColorA);
			game.Run("tap ClickNextButton", "wait 1.5");
			Assert.True(main == null);
			main = Session.One<Scene_Main>();
			main.mResultEndlessClearObject.gameObject.SetActive(true);
			game.Run("tap ClickTitleButton", "wait 1.5");
			Assert.Equal("Scene_Title", game.Scene);
		}
	}
}

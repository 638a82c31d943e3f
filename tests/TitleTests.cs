/*
 * Drives the title screen through a Session and checks scene changes, captured output and saved
 * preferences. It covers the fade-in and animations, the first-start connect request, Start and
 * Endless navigation, the sound toggle surviving a restart, help pages in the system language, the
 * share and ranking buttons, and the quit dialog that Escape opens.
 */
using System;
using UnityEngine;
using Xunit;

// The start and the title screen.
public class TitleTests
{
	[Fact]
	public void TheTitleFadesInPlaysItsBgmAnimatesAndAsksGooglePlayToConnectOnTheFirstStartOnly()
	{
		using (Session game = new Session())
		{
			Assert.True(SceneManager.Instance.GetFadeFlg());
			game.Run("wait 1");
			Assert.False(SceneManager.Instance.GetFadeFlg());
			Assert.Equal("Scene_Title", game.Scene);
			Scene_Title title = Session.One<Scene_Title>();
			// The strike letter starts 640 to the right of its resting x of 120, and has slid in
			// by the eight-second check.
			Assert.Equal(120 + 640, title.mTitleStrike[0].transform.position.x, 1);
			game.Run("wait 8");
			string output = game.Output();
			Assert.Contains("audio: play TITLE (loop)", output);
			Assert.Contains("GooglePlayGames: connect", output);
			Assert.Contains("audio: play TITLE_LOGO", output);
			Assert.Equal(120, title.mTitleStrike[0].transform.position.x, 1);
			Assert.True(Vector3.Distance(new Vector3(320, 700, 0), title.mIceBlockEffect.transform.position) < 0.01f);
			Assert.Equal(Vector3.one, title.mIceBlock.transform.localScale);

			// Restart keeps the same preferences file, so the second start no longer asks to
			// connect.
			game.Restart();
			game.Run("wait 3");
			Assert.DoesNotContain("GooglePlayGames: connect", game.Output());
		}
	}

	[Fact]
	public void StartGoesToStageSelect_EndlessGoesToPuckSelectInEndlessMode()
	{
		using (Session game = new Session())
		{
			game.Run("wait 1", "tap ClickStartButton", "wait 1.5");
			Assert.Equal("Scene_StageSelect", game.Scene);
			// Start stores 0 in the endless flag, and Endless stores 1.
			Assert.Equal(0, PlayerPrefs.GetInt(Scene_Main.ENDLESS_STAGE_FLG));

			game.Run("tap ClickReturnTitle", "wait 1.5", "tap ClickEndlessButton", "wait 1.5");
			Assert.Equal("Scene_PuckSelect", game.Scene);
			Assert.Equal(1, PlayerPrefs.GetInt(Scene_Main.ENDLESS_STAGE_FLG));
		}
	}

	[Fact]
	public void TheSoundButtonFlipsTheSoundAndTheSettingIsKeptAfterARestart()
	{
		using (Session game = new Session())
		{
			game.Run("wait 1", "tap ClickSoundButton");
			Scene_Title title = Session.One<Scene_Title>();
			Assert.Equal("btn_sound_off", title.mSoundButton.TextureName);
			Assert.False(AudioManager.Instance.GetSeFlg());
			Assert.Contains("audio: stop TITLE", game.Output());
			game.Run("tap ClickHelpButton");
			// With sound off, tapping help plays nothing.
			Assert.DoesNotContain("audio: play", game.Output());

			game.Restart();
			game.Run("wait 1");
			title = Session.One<Scene_Title>();
			// The sound-off setting comes back from the saved preferences after the restart, and
			// the title music stays silent.
			Assert.Equal("btn_sound_off", title.mSoundButton.TextureName);
			Assert.DoesNotContain("audio: play TITLE", game.Output());
			game.Run("tap ClickSoundButton");
			Assert.Equal("btn_sound_on", title.mSoundButton.TextureName);
			Assert.Contains("audio: play TITLE (loop)", game.Output());
		}
	}

	static string HelpPage()
	{
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
		{
			TextMesh text = (TextMesh)o;
			// Returns the first TextMesh whose parent holds a HelpManager, or null once help is
			// closed.
			if (text.transform.parent != null && text.transform.parent.GetComponent<HelpManager>() != null) return text.text;
		}
		return null;
	}

	[Fact]
	public void HelpShowsItsPagesInTheSystemLanguage_NextPageAndClose()
	{
		using (Session game = new Session())
		{
			game.Language("en_US.UTF-8");
			game.Run("wait 1", "tap ClickHelpButton");
			Assert.Equal("How to play 1/3", HelpPage());
			game.Run("tap ClickHelp");
			Assert.Equal("How to play 2/3", HelpPage());
			game.Run("tap ClickCloseHelp");
			Assert.Null(HelpPage());
			Assert.Null(Player.Find("ClickHelp"));

			// The language is switched between openings, and the reopened help shows the new
			// language's text.
			game.Language("ja_JP.UTF-8");
			game.Run("tap ClickHelpButton", "tap ClickHelp", "tap ClickHelp");
			Assert.Equal("遊び方 3/3", HelpPage());
			// Tapping past the third page closes help.
			game.Run("tap ClickHelp");
			Assert.Null(HelpPage());
		}
	}

	[Fact]
	public void ShareGooglePlusRankingAndDebugButtons_AndTheRankingScenesButtons()
	{
		using (Session game = new Session())
		{
			game.Run("wait 1", "tap ClickDebugButton");
			// The debug button fills the stage data; stage 2, 29 reads as 3.
			Assert.Equal(3, GameSaveData.LoadStageData(2, 29));
			GameSaveData.SaveEndlessClearData(17);
			// Discards the output so far, so the checks below see only the three taps.
			game.Output();
			game.Run("tap ClickShareButton", "tap ClickGooglePlusButton", "tap ClickRankingButton");
			string output = game.Output();
			Assert.Contains("Total Star270", output);
			Assert.Contains("Endless Clear17", output);
			Assert.Contains("GooglePlayGames: unlock achievement TOTAL_STAR_270", output);
			// An endless clear of 17 passes the 10 threshold, so that achievement is unlocked and
			// 17 is submitted to leaderboard 0.
			Assert.Contains("GooglePlayGames: unlock achievement ENDLESS_CLEAR_10", output);
			Assert.Contains("GooglePlayGames: submit leaderboard 0 score 17", output);
			Assert.Contains("GooglePlayGames: show leaderboard 0", output);

			SceneManager.Instance.NextScene(SceneManager.SCENE_TYPE.RANKING);
			game.Run("wait 1.5", "tap ClickTrophyButton", "tap ClickEndlessRankingButton2");
			output = game.Output();
			Assert.Contains("GooglePlayGames: show achievements", output);
			Assert.Contains("GooglePlayGames: show leaderboard 0", output);
			game.Run("tap ClickReturnButton", "wait 1.5");
			Assert.Equal("Scene_Title", game.Scene);
		}
	}

	[Fact]
	public void EscapeOutsideTheGameAsksToFinish_NoClosesYesQuits()
	{
		using (Session game = new Session())
		{
			game.Run("wait 1", "tap ClickHelpButton", "key Escape");
			Assert.Contains("dialog: Do you finish a game?", game.Output());
			// Choosing No closes the dialog without asking the engine to quit.
			game.Run("tap CloseDialog", "wait 0.1");
			Assert.Null(Session.One<DialogManager>());
			Assert.False(EngineDriver.QuitRequested);
			game.Run("key Escape", "tap GameEnd");
			Assert.True(EngineDriver.QuitRequested);
		}
	}
}

/*
 * Plays single stages through a Session and checks how they are built, shot, cleared, failed and
 * paused. Play starts any area, stage and puck from the title the way stage select does, by
 * setting the selection statics, unlocking the puck and changing the scene, then waiting until
 * Scene_Main is up. The tests then drive the stage with command lines such as drag, rest, goal,
 * fall, hit and enter. They read scene objects, saved data and the printed output, and many of the
 * expected speeds are built from the drag length.
 */
using UnityEngine;
using Xunit;

// A stage played through.
public class GameTests
{
	/// <summary>
	/// With a name, this finds the component on the object of that name; without one, it finds the
	/// single component of the type.
	/// </summary>
	static T One<T>(string name = null) where T : Component
	{
		return name == null ? Session.One<T>() : Session.Find<T>(name);
	}

	static MainObjectMyPuck MyPuck() { return One<MainObjectMyPuck>(); }
	static MainPuckManager Pucks() { return MainPuckManager.Instance; }

	// The chosen stage (both from 0) with the chosen puck, started from the title as stage select does.
	static void Play(Session game, int area, int stage, int puck = 0)
	{
		// One second lets any earlier scene settle; a stage left running is sent back to the title
		// first, so Play can be called again inside one test.
		game.Run("wait 1");
		if (game.Scene != "Scene_Title") SceneManager.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE);
		game.Run("wait 1.5");
		Main3DObjectManger.SetSelectAreaNo(area);
		Main3DObjectManger.SetSelectMapNo(stage);
		PuckStatusManager.SetUsePuckNo(puck);
		// The puck is unlocked, so the chosen puck can be used even on a fresh save.
		GameSaveData.OpenPuck(puck);
		SceneManager.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN);
		// The 5.5 seconds cover the fade and the stage's start, and the output is then read off so
		// that each test sees only its own.
		game.Run("wait 5.5");
		Assert.Equal("Scene_Main", game.Scene);
		game.Output();
	}

	[Fact]
	public void TheStageIsBuiltFromItsDataWithTheAreasStockPlusThePucks()
	{
		using (Session game = new Session())
		{
			Play(game, 2, 4, 1);
			Assert.Equal(15, One<Main3DObjectManger>().mFieldGoal.transform.position.z, 3);
			Assert.True(One<Camera>("Camera3D").fieldOfView > 60);
			Assert.Equal(60 - 3.25f, One<Camera>("Camera3D").transform.rotation.eulerAngles.x, 2);
			Assert.Single(Object.FindObjectsOfType(typeof(MainObjectTargetPuck)));
			Assert.Equal(-3, One<MainObjectSide>("SideLeft").transform.position.x, 3);
			Assert.Equal(3, One<MainObjectSide>("SideRight").transform.position.x, 3);
			Assert.Equal("Object_2", One<MainObjectRoll>("RollTwo").renderer.material.name);
			Assert.True(One<MainObjectRoll>("RollThree").renderer.enabled);
			Assert.Equal(6 + 1 - 1, Pucks().GetStockPuckNum());
			Assert.True(MyPuck().renderer.enabled);
			Assert.True(Player.Find("Finger").activeSelf);
			Assert.True(One<GameStart>().mStartText[0].transform.localScale.x > 0.9f);

			// The selected area and map read back as 2 and 4 after a restart, so they are kept
			// across it.
			game.Restart();
			Assert.Equal(2, Main3DObjectManger.GetSelectAreaNo());
			Assert.Equal(4, Main3DObjectManger.GetSelectMapNo());
		}
	}

	[Fact]
	public void AFlickShootsOppositeToTheDragCappedByThePucksSpeed_AShortDragCancels()
	{
		using (Session game = new Session())
		{
			Play(game, 0, 0);
			// A 50-pixel drag is too short: it cancels, and the puck stays on standby.
			game.Run("drag MyPuck 0 -50");
			Assert.Equal(Vector3.zero, MyPuck().rigidbody.velocity);
			Assert.True(MyPuck().IsStandby());

			EngineDriver.SetInput(new Vector3(0, 0, 0), true);
			game.Run("wait 0.1");
			// Dragging by (-60, -80), a length of 100, aims the guide line the other way, along
			// (0.6, 0.8) in x and z, over 6 units and 0.05 above the puck.
			EngineDriver.SetInput(new Vector3(-60, -80, 0), true);
			game.Run("wait 0.1");
			Assert.True(Player.Find("PuckArrow").activeSelf);
			Assert.True(Player.Find("GuideLine").activeSelf);
			Assert.Equal(MyPuck().transform.position + new Vector3(0, 0.05f, 0), One<LineRenderer>("GuideLine").mPositions[0]);
			Assert.Equal(MyPuck().transform.position + new Vector3(0.6f * 6, 0.05f, 0.8f * 6), One<LineRenderer>("GuideLine").mPositions[1]);
			EngineDriver.SetInput(new Vector3(0, -100, 0), true);
			game.Run("wait 0.1");
			Assert.Equal(new Vector3(0, 0.05f, 6 - 0.3f), One<LineRenderer>("GuideLine").mPositions[1]);
			Assert.Null(Player.Find("GuideLineRefraction"));

			// A 200-pixel drag along (0.6, -0.8) shoots along (-0.6, 0, 0.8) at 200 × 200 × 0.0005
			// = 20, which is a velocity of (-12, 0, 16).
			game.Run("drag MyPuck 120 -160");
			Vector3 v = MyPuck().rigidbody.velocity;
			Assert.Equal(new Vector3(-0.6f, 0, 0.8f) * 200 * 200 * 0.0005f, v);
			Assert.False(One<MainObjectTargetPuck>().rigidbody.isKinematic);
			Assert.Contains("audio: play PACK_GO", game.Output());
		}
	}

	[Fact]
	public void ATargetInTheGoalCutsInAndClears_APuckAtRestDiesAndTheNextAppears()
	{
		using (Session game = new Session())
		{
			Play(game, 0, 1);
			// The first of the two targets in the goal brings the cut-in but no clear yet.
			game.Run("drag MyPuck 0 -150", "goal 1", "wait 0.1");
			Assert.Equal("pack_goal_text0", One<StrikeCutIn>().mCutInText.TextureName);
			Assert.Contains("audio: play PACK_GOAL_TARGET", game.Output());
			Assert.False(Pucks().GetGameClearFlg());
			// A shot puck at rest dies after 3.5 seconds, the stock drops from 4 to 2, and the
			// next puck waits on standby.
			game.Run("rest", "wait 3.5");
			Assert.Equal(4 - 2, Pucks().GetStockPuckNum());
			Assert.True(MyPuck().IsStandby());
			game.Run("drag MyPuck 0 -150", "goal 2", "wait 2.5");
			Assert.True(One<ResultClearManager>().gameObject.activeSelf);
			Assert.Contains("audio: play GAME_CLEAR", game.Output());
		}
	}

	[Fact]
	public void NoStockLeftOrALostTargetFails()
	{
		using (Session game = new Session())
		{
			Play(game, 0, 0);
			// Three shots that end at rest empty the stock without failing; the failure comes once
			// the last puck also ends at rest.
			for (int i = 0; i < 3; i++) game.Run("drag MyPuck 0 -150", "rest", "wait 3.5");
			Assert.Equal(0, Pucks().GetStockPuckNum());
			Assert.False(Pucks().GetGameOverFlg());
			game.Run("drag MyPuck 0 -150", "rest", "wait 3");
			Assert.True(Player.Find("ResultFailed").activeSelf);
			Assert.Contains("audio: play GAME_OVER", game.Output());

			Play(game, 0, 0);
			// A target that falls off the field fails the stage within a second.
			game.Run("drag MyPuck 0 -150", "fall 1", "wait 1");
			Assert.True(Player.Find("ResultFailed").activeSelf);
		}
	}

	[Fact]
	public void StarsAreTheStockLeftSavedWhenBetter_FirstClearPays10Sp_NextRetryAndStageSelect()
	{
		using (Session game = new Session())
		{
			// Stages 1 to 28 already hold one star each, so the two stars earned here make 30,
			// which unlocks TOTAL_STAR_30.
			for (int i = 1; i < 29; i++) GameSaveData.SaveMapData(0, i, 1);
			Play(game, 0, 0);
			// One wasted shot and then a goal leave 2 stars; the first clear pays 10 SP, and a
			// later clear pays nothing more.
			game.Run("drag MyPuck 0 -150", "rest", "wait 3.5", "drag MyPuck 0 -150", "goal 1", "wait 2.5");
			Assert.Equal(2, GameSaveData.LoadStageData(0, 0));
			Assert.Equal(10, GameSaveData.GetPuckPoint());
			string output = game.Output();
			Assert.Contains("GooglePlayGames: unlock achievement TOTAL_STAR_30", output);
			Assert.Contains("dialog: As a reward of the first success, I got 10SP.", output);
			game.Run("tap CloseDialog", "wait 0.1");
			SceneManager.Instance.CloseDialog();
			game.Run("wait 0.1", "tap ClickRetryButton", "wait 5");
			game.Run("drag MyPuck 0 -150", "goal 1", "wait 2.5");
			Assert.Equal(3, GameSaveData.LoadStageData(0, 0));
			Assert.Equal(10, GameSaveData.GetPuckPoint());
			Assert.DoesNotContain("first success", game.Output());
			SceneManager.Instance.CloseDialog();
			game.Run("wait 0.1", "tap ClickRetryButton", "wait 5");
			// A worse clear of 2 stars keeps the saved 3, so only a better count is saved.
			game.Run("drag MyPuck 0 -150", "rest", "wait 3.5", "drag MyPuck 0 -150", "goal 1", "wait 2.5");
			Assert.Equal(3, GameSaveData.LoadStageData(0, 0));

			SceneManager.Instance.CloseDialog();
			game.Run("wait 0.1", "tap ClickNextButton", "wait 3");
			Assert.Equal(1, Main3DObjectManger.GetSelectMapNo());
			Assert.Equal("Scene_Main", game.Scene);
			Assert.Equal(2, Object.FindObjectsOfType(typeof(MainObjectTargetPuck)).Length);
		}
	}

	[Fact]
	public void TheLastStageGoesToTheNextAreaWhenItsStarsAllowElseToStageSelect_AndTheReviewDialog()
	{
		using (Session game = new Session())
		{
			Play(game, 0, 29);
			game.Run("drag MyPuck 0 -150", "goal 1", "goal 2", "wait 2.5");
			ResultClearManager result = One<ResultClearManager>();
			// Dialogs are closed one at a time, up to 60 tries, until the review dialog shows.
			for (int i = 0; i < 60 && !game.Output().Contains("dialog: Thank you for playing."); i++)
			{
				result.CloseDialog();
				game.Run("wait 0.1");
			}
			game.Run("tap ClickReview");
			Assert.Equal(210, GameSaveData.GetPuckPoint());
			Assert.Contains("Application: open URL market://details?id=jp.co.dravito.lormerio.strike_gate", game.Output());
			Assert.True(GameSaveData.IsSendReview());

			// Without enough stars the last stage leads to stage select; after stages 0 to 28 are
			// given two stars each, it leads on to area 1, stage 0.
			game.Run("tap ClickNextButton", "wait 1.5");
			Assert.Equal("Scene_StageSelect", game.Scene);
			Assert.Equal(-320, One<Scene_StageSelect>().mScrollObject.transform.position.x, 1);

			for (int i = 0; i < 29; i++) GameSaveData.SaveMapData(0, i, 2);
			Play(game, 0, 29);
			game.Run("drag MyPuck 0 -150", "goal 1", "goal 2", "wait 2.5", "tap ClickNextButton", "wait 1.5");
			Assert.Equal("Scene_Main", game.Scene);
			Assert.Equal(1, Main3DObjectManger.GetSelectAreaNo());
			Assert.Equal(0, Main3DObjectManger.GetSelectMapNo());
		}
	}

	[Fact]
	public void PauseStopsTheGame_ResumeRetryHelpSoundStageSelectAndTitle_FailedResultButtons()
	{
		using (Session game = new Session())
		{
			Play(game, 0, 0);
			game.Run("tap ClickMenuButton");
			Assert.True(Player.Find("Menu").activeSelf);
			Assert.True(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));
			// While paused, a drag does not shoot.
			game.Run("drag MyPuck 0 -150");
			Assert.Equal(Vector3.zero, MyPuck().rigidbody.velocity);
			game.Run("tap ClickHelpButton");
			Assert.True(Player.Find("ClickCloseHelp") != null);
			game.Run("tap ClickCloseHelp", "tap ClickSoundButton");
			Assert.False(AudioManager.Instance.GetSeFlg());
			game.Run("tap ClickSoundButton", "tap ClickResumeButton");
			Assert.False(Player.Find("Menu") != null);
			Assert.False(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));
			game.Run("drag MyPuck 0 -150");
			Assert.NotEqual(Vector3.zero, MyPuck().rigidbody.velocity);

			// Escape opens the same menu, and a retry brings the stock back to 3.
			game.Run("key Escape");
			Assert.True(Player.Find("Menu").activeSelf);
			game.Run("tap ClickRetryButton", "wait 4");
			Assert.Equal(3, Pucks().GetStockPuckNum());
			Assert.Null(Player.Find("Menu"));
			game.Run("key Escape", "tap ClickSteseleButton", "wait 1.5");
			Assert.Equal("Scene_StageSelect", game.Scene);
			Play(game, 0, 0);
			game.Run("key Escape", "tap ClickTitleButton", "wait 1.5");
			Assert.Equal("Scene_Title", game.Scene);

			Play(game, 0, 0);
			// Four shots that end at rest fail the stage; the failed result offers retry and stage
			// select.
			for (int i = 0; i < 4; i++) game.Run("drag MyPuck 0 -150", "rest", "wait 3.5");
			game.Run("tap ClickRetryButton", "wait 1.5");
			Assert.Equal("Scene_Main", game.Scene);
			Assert.Null(Player.Find("ResultFailed"));
			game.Run("wait 3");
			for (int i = 0; i < 4; i++) game.Run("drag MyPuck 0 -150", "rest", "wait 3.5");
			game.Run("tap ClickSteseleButton", "wait 1.5");
			Assert.Equal("Scene_StageSelect", game.Scene);
		}
	}

	[Fact]
	public void ObjectsAppearInTheirAreasMaterial_MovingOnesMove_BumperThrowsBack_CrystalsBreakOnTheSecondTouch()
	{
		using (Session game = new Session())
		{
			Play(game, 1, 0);
			MainObjectPole pole = One<MainObjectPole>("Pole");
			Assert.Equal("Object_1", pole.renderer.material.name);
			Assert.True(pole.renderer.enabled);
			Assert.NotNull(Player.Find("ObjApperEffect2"));
			MainObjectBreak crystal = One<MainObjectBreak>("Break");
			Assert.Equal("BreakEffectMaterials_1", crystal.mBreakEffect.renderer.material.name);
			// The first hit leaves the crystal standing with its second look and collider; the
			// second hit breaks it.
			game.Run("drag MyPuck 0 -150", "hit Break");
			Assert.True(crystal.mObject[1].activeSelf);
			Assert.True(crystal.mCollider.enabled);
			game.Run("hit Break");
			Assert.False(crystal.mObject[1].activeSelf);
			Assert.False(crystal.mCollider.enabled);
			Assert.Contains("audio: play CRYSTAL_BREAK", game.Output());

			Play(game, 0, 1);
			Assert.Equal("ObjectBig_0", One<MainObjectBigBreak>("BigBreak").mObject[0].renderer.material.name);
			game.Run("drag MyPuck 0 -150", "hit Bumper");
			// A bumper throws the puck straight away from itself in the flat plane, with y set to
			// 0, at a speed of 15.
			Vector3 away = MyPuck().transform.position - One<MainObjectBumper>("Bumper").transform.position;
			away.y = 0;
			Assert.Equal(away.normalized * 15, MyPuck().rigidbody.velocity);
			game.Run("hit BigBreak", "hit BigBreak");
			Assert.False(One<MainObjectBigBreak>().mCollider.enabled);

			Play(game, 0, 3);
			// The left side moves and changes speed within two seconds, while the right side stays
			// still.
			float vx = One<MainObjectSide>("SideLeft").rigidbody.velocity.x;
			Assert.NotEqual(0, vx);
			game.Run("wait 2");
			Assert.NotEqual(vx, One<MainObjectSide>("SideLeft").rigidbody.velocity.x);
			Assert.Equal(Vector3.zero, One<MainObjectSide>("SideRight").rigidbody.velocity);
		}
	}

	[Fact]
	public void WarpZonesSendThePuckToTheirPair_TheTunnelStraightensAndShrinksIt()
	{
		using (Session game = new Session())
		{
			Play(game, 0, 2);
			Object[] zones = Object.FindObjectsOfType(typeof(MainObjWarpZone));
			Assert.Equal(2, zones.Length);
			// Entering the first warp zone puts the puck on the second zone's position.
			game.Run("drag MyPuck 0 -150", "enter WarpZone");
			Assert.Equal(((MainObjWarpZone)zones[1]).transform.position, MyPuck().transform.position);
			Assert.Contains("audio: play WARP", game.Output());

			Play(game, 0, 5);
			// A 150-pixel diagonal shot through the tunnel is set on the tunnel's position and
			// sent straight along z at 11.25, and the puck shrinks to 0.65.
			game.Run("drag MyPuck 90 -120", "enter TunnelCheck");
			Assert.Equal(Player.Find("TunnelCheck").transform.position, MyPuck().transform.position);
			Assert.Equal(new Vector3(0, 0, 0.6f * 150 * 150 * 0.0005f / 0.6f), MyPuck().rigidbody.velocity);
			Assert.Equal(0.65f, MyPuck().transform.localScale.x, 3);
		}
	}

	[Fact]
	public void SpinShotsTurnThePuckWithTheirTornado_SmallAndBigPucks()
	{
		using (Session game = new Session())
		{
			Play(game, 0, 0, 2);
			// Puck 2 shows its tornado while held, and on release it spins at 150 × 150 × 0.0005 ×
			// 10 = 112.5.
			EngineDriver.SetInput(Vector3.zero, true);
			game.Run("wait 0.1");
			Assert.NotNull(Player.Find("TornadoRight"));
			EngineDriver.SetInput(new Vector3(0, -150, 0), true);
			game.Run("wait 0.1");
			EngineDriver.SetInput(new Vector3(0, -150, 0), false);
			game.Run("wait 0.1");
			Assert.Null(Player.Find("TornadoRight"));
			Assert.NotNull(Player.Find("PackShotRightEffect"));
			Assert.Equal(150 * 150 * 0.0005f * 10, MyPuck().rigidbody.angularVelocity.y, 3);
			Assert.Contains("audio: play PUCK_SHOT2", game.Output());

			Play(game, 0, 0, 3);
			// Puck 3 spins the other way, -50 for a 100-pixel drag, and a short 30-pixel drag
			// releases a left tornado.
			game.Run("drag MyPuck 0 -100");
			Assert.Equal(-100 * 100 * 0.0005f * 10, MyPuck().rigidbody.angularVelocity.y, 3);
			game.Run("rest", "wait 3.5", "drag MyPuck 0 -30");
			Assert.NotNull(Player.Find("PuckTornadoReleaseLeftEffect"));

			Play(game, 0, 0, 4);
			Assert.Equal(0.85f, MyPuck().transform.localScale.x, 3);
			Play(game, 0, 0, 5);
			Assert.Equal(1.2f, MyPuck().transform.localScale.x, 3);
		}
	}

	[Fact]
	public void WarpImmunity_CrystalBreakerBreaksAtOnce_HealStockGivesAStockBackInTheGoal()
	{
		using (Session game = new Session())
		{
			// Puck 6 ignores warp zones, puck 8 breaks a crystal on the first hit, and puck 9
			// entering the goal itself raises the stock from 4 to 5.
			Play(game, 0, 2, 6);
			Vector3 before = MyPuck().transform.position;
			game.Run("drag MyPuck 0 -150", "enter WarpZone");
			Assert.Equal(before, MyPuck().transform.position);

			Play(game, 0, 0, 8);
			game.Run("drag MyPuck 0 -150", "hit Break");
			Assert.False(One<MainObjectBreak>("Break").mCollider.enabled);

			Play(game, 0, 0, 9);
			Assert.Equal(4, Pucks().GetStockPuckNum());
			game.Run("drag MyPuck 0 -150", "goal me", "wait 1.1");
			Assert.Equal(5, Pucks().GetStockPuckNum());
			Assert.Contains("audio: play PACK_GOAL_ME", game.Output());
		}
	}
}

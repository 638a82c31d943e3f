using UnityEngine;
using Xunit;

// The project's own framework: the state machine, the save data, the pucks, the touches and the loading manager.
public class FrameworkTests
{
	class Probe : StateBaseClass
	{
		public int mInits, mRuns;
		public void Begin(float wait, bool pauseStop) { SetState(ProbeInit, ProbeState, pauseStop); mIntervalTime = wait; }
		void ProbeInit() { mInits++; }
		void ProbeState() { mRuns++; }
	}

	static void Frames(int n) { for (int i = 0; i < n; i++) EngineDriver.Step(0.1f); }

	[Fact]
	public void StateWaitsThenRunsItsInitOnceThenEachFrame_AndStandsStillWhilePaused()
	{
		using (new Session())
		{
			Probe probe = new GameObject("Probe").AddComponent<Probe>();
			probe.Begin(0.45f, true);
			Frames(4);
			Assert.Equal(0, probe.mInits);
			Frames(2);
			Assert.Equal(1, probe.mInits);
			Assert.Equal(1, probe.mRuns);
			Frames(3);
			Assert.Equal(1, probe.mInits);
			Assert.Equal(4, probe.mRuns);
			Assert.Equal(0.4f, probe.mStateTime, 3);

			StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME);
			Frames(3);
			Assert.Equal(4, probe.mRuns);
			probe.Begin(0, false);
			Frames(3);
			Assert.Equal(7, probe.mRuns);
			StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.NONE);
		}
	}

	[Fact]
	public void SaveDataStartsEmptyAndComesBackAfterARestart()
	{
		using (Session game = new Session())
		{
			Assert.Equal(-1, GameSaveData.LoadStageData(1, 4));
			Assert.Equal(0, GameSaveData.GetPuckPoint());
			Assert.True(GameSaveData.IsPuckUnlock(0));
			Assert.False(GameSaveData.IsPuckUnlock(5));
			Assert.False(GameSaveData.IsSendReview());

			GameSaveData.SaveMapData(1, 4, 2);
			GameSaveData.AddPuckPoint(300);
			GameSaveData.ReducePuckPoint(100);
			GameSaveData.OpenPuck(5);
			GameSaveData.SaveEndlessClearData(12);
			PlayerPrefs.UseFile(game.PrefsPath);

			Assert.Equal(2, GameSaveData.LoadStageData(1, 4));
			Assert.Equal(-1, GameSaveData.LoadStageData(1, 5));
			Assert.Equal(200, GameSaveData.GetPuckPoint());
			Assert.True(GameSaveData.IsPuckUnlock(5));
			Assert.Equal(12, GameSaveData.LoadEndlessClearData());
		}
	}

	[Fact]
	public void PucksHaveTheAbilitiesTheirTextsDescribe_AndThePuckInUseIsKept()
	{
		PuckStatusManager.SPECIAL_ABILITY[] abilities =
		{
			PuckStatusManager.SPECIAL_ABILITY.NONE, PuckStatusManager.SPECIAL_ABILITY.NONE,
			PuckStatusManager.SPECIAL_ABILITY.SPIN_SHOT_R, PuckStatusManager.SPECIAL_ABILITY.SPIN_SHOT_L,
			PuckStatusManager.SPECIAL_ABILITY.MINIMUM, PuckStatusManager.SPECIAL_ABILITY.MAXIMUM,
			PuckStatusManager.SPECIAL_ABILITY.INVALIDITY_WARP, PuckStatusManager.SPECIAL_ABILITY.MINIMUM,
			PuckStatusManager.SPECIAL_ABILITY.BREAK_CLYSTAL, PuckStatusManager.SPECIAL_ABILITY.HEAL_STOCK,
			PuckStatusManager.SPECIAL_ABILITY.BREAK_CLYSTAL, PuckStatusManager.SPECIAL_ABILITY.HEAL_STOCK,
		};
		using (Session game = new Session())
		{
			Assert.Equal(0, PuckStatusManager.GetUsePuckNo());
			for (int i = 0; i < abilities.Length; i++)
			{
				PuckStatusManager.SetUsePuckNo(i);
				Assert.True(PuckStatusManager.CheckSpecialAbility(abilities[i]), "puck " + i);
				Assert.InRange(PuckStatusManager.GetPuckStatus().mSpeed, PuckStatusManager.PUCK_SPEED_MIN, PuckStatusManager.PUCK_SPEED_MAX);
				Assert.InRange(PuckStatusManager.GetPuckStatus().mPower, PuckStatusManager.PUCK_POWER_MIN, PuckStatusManager.PUCK_POWER_MAX);
			}
			Assert.False(PuckStatusManager.CheckSpecialAbility(PuckStatusManager.SPECIAL_ABILITY.BREAK_CLYSTAL));
			Assert.Equal(0, PuckStatusManager.GetPuckStatus(0).mPrice);
			game.Restart();
			Assert.Equal(11, PuckStatusManager.GetUsePuckNo());
		}
	}

	[Fact]
	public void ADragHasItsLengthAndDirectionInTheMainCamerasWorld_AlsoAfterTheRelease()
	{
		using (new Session())
		{
			TouchManager touch = TouchManager.Instance;
			EngineDriver.SetInput(new Vector3(100, 100, 0), true);
			EngineDriver.Step(0.1f);
			EngineDriver.SetInput(new Vector3(100, 250, 0), true);
			EngineDriver.Step(0.1f);
			EngineDriver.SetInput(new Vector3(100, 300, 0), true);
			Assert.True(touch.CheckTouchFlg());
			Assert.Equal(new Vector3(0, 50, 0), touch.GetMouseDeltaPnt());
			Assert.Equal(new Vector3(100, 100, 0), touch.GetTouchPnt(TouchManager.TOUCH_TYPE.DOWN));
			EngineDriver.Step(0.1f);
			EngineDriver.SetInput(new Vector3(100, 300, 0), false);
			Assert.True(touch.CheckTouchFlg(TouchManager.TOUCH_TYPE.UP));
			EngineDriver.Step(0.1f);

			Assert.False(touch.CheckTouchFlg());
			Assert.Equal(200, touch.MoveLength(), 3);
			Assert.Equal(new Vector3(0, 1, 0), touch.MoveDir());
			Assert.Equal(new Vector2(0, 200), touch.MoveVec2Length(0));
		}
	}

	[Fact]
	public void ASceneChangeFadesOutPausedThenShowsTheNextSceneAndLiftsThePause()
	{
		using (Session game = new Session())
		{
			game.Run("wait 1");
			SceneManager.Instance.NextScene(SceneManager.SCENE_TYPE.RANKING);
			Assert.True(SceneManager.Instance.GetFadeFlg());
			Assert.True(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));
			game.Run("wait 0.4");
			Assert.Equal("Scene_Title", game.Scene);
			game.Run("wait 0.2");
			Assert.Equal("Scene_Ranking", game.Scene);
			Assert.True(SceneManager.Instance.GetFadeFlg());
			game.Run("wait 0.5");
			Assert.False(SceneManager.Instance.GetFadeFlg());
			Assert.False(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));
			Assert.True(SceneManager.Instance.CheckNowScene(SceneManager.SCENE_TYPE.RANKING));
		}
	}
}

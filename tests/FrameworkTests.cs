/*
 * Checks the state machine, touch tracking and scene changes. Frames advances the engine in
 * 0.1-second steps, so waits and state times come out in tenths, and the tests read counters and
 * flags between steps.
 */
using UnityEngine;
using Xunit;

// The project's own framework: the state machine, the touches and the loading manager.
public class FrameworkTests
{
	/// <summary>
	/// Counts how often its init and its per-frame state run; Begin sets both at once with a wait
	/// and a pause rule.
	/// </summary>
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
			// A wait of 0.45 s is not over after four steps (0.4 s). By step six the init has run
			// once and the state once, and three more steps add three runs, so the state time
			// matches four runs of 0.1 s.
			Frames(4);
			Assert.Equal(0, probe.mInits);
			Frames(2);
			Assert.Equal(1, probe.mInits);
			Assert.Equal(1, probe.mRuns);
			Frames(3);
			Assert.Equal(1, probe.mInits);
			Assert.Equal(4, probe.mRuns);
			Assert.Equal(0.4f, probe.mStateTime, 3);

			// While the game is paused, a state that stops on pause does not run; one begun with
			// pauseStop false runs three times in three steps.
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
	public void ADragHasItsLengthAndDirectionInTheMainCamerasWorld_AlsoAfterTheRelease()
	{
		using (new Session())
		{
			TouchManager touch = TouchManager.Instance;
			// The delta is (0, 50): the 300 set now minus the 250 seen in the last step. After the
			// release, the move runs from the press at 100 to 300, which is a length of 200 going
			// straight up.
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
			// The fade and the game pause begin at once; the scene switches between 0.4 and 0.6 s,
			// and both lift by 1.1 s.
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

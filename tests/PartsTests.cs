/*
 * Exercises the game's shared building blocks directly, outside any one scene: string encryption
 * and saved data, the digit-sprite number display, toasts, dialogs, the joystick, scrolls, the
 * terms screen, the camera letterbox, the loading scene and several effects. Most tests open a
 * Session, which starts the game over a fresh preferences file and captures its output, then drive
 * it with Run commands and read component fields. Tests that need lone components build
 * GameObjects by hand, using Make and Set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The parts that other code calls.
public class PartsTests
{
	static void Set(object target, string field, object value)
	{
		// Writes a public or private instance field by reflection; a misspelt field name makes
		// GetField return null, so SetValue throws NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	static T Make<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		// Sprite-controller types, including subclasses, get a tk2dSprite on the same object
		// before the requested component is added.
		if (typeof(tk2dSpriteController).IsAssignableFrom(typeof(T))) go.AddComponent<tk2dSprite>();
		return go.AddComponent<T>();
	}

	[Fact]
	public void EncDecRoundTripsWithItsPasswordOnly_SerializableLoadsWhatItSaved()
	{
		string secret = EncDec.EncryptString("SP=1200", "puck");
		Assert.NotEqual("SP=1200", secret);
		Assert.Equal("SP=1200", EncDec.DecryptString(secret, "puck"));
		string wrong;
		try { wrong = EncDec.DecryptString(secret, "gate"); }
		catch (System.Security.Cryptography.CryptographicException) { wrong = null; }
		Assert.NotEqual("SP=1200", wrong);

		using (new Session())
		{
			Serializable.SaveData("RECORDS", new List<int> { 3, 14, 15 });
			// SaveComplete runs between saving and loading, so the list is read back after a
			// completed save.
			Serializable.SaveComplete();
			List<int> loaded = null;
			Serializable.Loaddata("RECORDS", ref loaded);
			Assert.Equal(new List<int> { 3, 14, 15 }, loaded);
		}
	}

	static NumberSpriteManager Number(NumberSpriteManager.ANCHOR_TYPE anchor)
	{
		GameObject prefabs = new GameObject("Prefabs");
		// The digit template sits under an inactive parent, so the template itself is not active
		// in the scene.
		prefabs.SetActive(false);
		NumberSpriteManager number = Make<NumberSpriteManager>("Number");
		number.mSpritePref = Make<tk2dSpriteController>("Digit", prefabs.transform);
		number.mFont = new tk2dSpriteCollectionData[4];
		for (int i = 0; i < 4; i++) number.mFont[i] = new tk2dSpriteCollectionData("Font" + i);
		number.mAnchorType = anchor;
		// With SIZE 1 and the number at x 300, each digit is 100 wide, which the expected
		// positions below rely on.
		number.SIZE = 1;
		number.transform.position = new Vector3(300, 500, 0);
		return number;
	}

	static float X(NumberSpriteManager number, int i) { return number.GetTransform(i).position.x; }

	[Fact]
	public void NumbersBecomeDigitSpritesByTheirAnchor_ReusedAndGrown_FontAlphaWidthCentre()
	{
		using (new Session())
		{
			NumberSpriteManager left = Number(NumberSpriteManager.ANCHOR_TYPE.LEFT);
			left.SetNumber("123");
			// With a LEFT anchor the first digit's centre is half a width to the right of the
			// anchor: 300 + 50 = 350, then 100 apart.
			Assert.Equal(new[] { 350f, 450f, 550f }, new[] { X(left, 0), X(left, 1), X(left, 2) });
			Assert.Equal(3, left.GetNumber(2));
			left.SetNumber("45", 0.5f, NumberSpriteManager.FONT_TYPE.TYPE_RED);
			// A scale of 0.5 halves both the offset and the spacing: 300 + 25 = 325, then 375.
			Assert.Equal(new[] { 325f, 375f }, new[] { X(left, 0), X(left, 1) });
			// Asking for a digit past the end of "45" gives 0.
			Assert.Equal(0, left.GetNumber(2));
			Assert.Equal("Font1", left.GetTransform(0).GetComponent<tk2dSprite>().Collection.name);
			// The centre of "45" at scale 0.5 is the anchor plus half the total width: 300 + 100 /
			// 2 = 350.
			Assert.Equal(new Vector3(350, 500, 0), left.GetCenterPos());
			left.SetNumber("6789");
			Assert.Equal(9, left.GetNumber(3));
			// Seven children are expected after "6789", four more than the three sprites made for
			// "123".
			Assert.Equal(4, left.transform.childCount - 3);
			left.SetFont(NumberSpriteManager.FONT_TYPE.NORMAL);
			left.SetAlpha(0.25f);
			Assert.Equal("Font3", left.GetTransform(3).GetComponent<tk2dSprite>().Collection.name);
			Assert.Equal(0.25f, left.GetTransform(3).GetComponent<tk2dSprite>().color.a);
			left.SetWidthScale(0.5f);
			// A width scale of 0.5 narrows the spacing to 50, while the first digit stays at 350.
			Assert.Equal(new[] { 350f, 400f }, new[] { X(left, 0), X(left, 1) });
			Assert.Equal(0.5f, left.GetTransform(1).GetComponent<tk2dSprite>().scale.x);
			left.SetNumber("12");
			// Setting a new number returns the sprites to scale one, undoing the earlier width
			// scale.
			Assert.Equal(Vector3.one, left.GetTransform(1).GetComponent<tk2dSprite>().scale);

			NumberSpriteManager right = Number(NumberSpriteManager.ANCHOR_TYPE.RIGHT);
			right.SetNumber("123");
			// With a RIGHT anchor the last digit ends half a width left of the anchor: 300 - 50 =
			// 250, counting back by 100.
			Assert.Equal(new[] { 50f, 150f, 250f }, new[] { X(right, 0), X(right, 1), X(right, 2) });
			right.SetNumber("1234");
			right.SetNumber("12");
			right.SetWidthScale(0.5f);
			// After the width scale the last digit stays at 250 and its neighbour moves to 50
			// away, at 200.
			Assert.Equal(new[] { 200f, 250f }, new[] { X(right, 0), X(right, 1) });
			NumberSpriteManager center = Number(NumberSpriteManager.ANCHOR_TYPE.CENTER);
			center.SetNumber("123");
			// CENTER places the middle of the whole number on the anchor: "123" spans 150 to 450,
			// so the centres are 200, 300 and 400.
			Assert.Equal(new[] { 200f, 300f, 400f }, new[] { X(center, 0), X(center, 1), X(center, 2) });
			center.SetNumber("1234");
			Assert.Equal(new[] { 150f, 250f, 350f, 450f }, new[] { X(center, 0), X(center, 1), X(center, 2), X(center, 3) });
		}
	}

	[Fact]
	public void ToastsFadeInStayAndFadeOutOneAfterAnother()
	{
		using (Session game = new Session())
		{
			ToastManager toast = ToastManager.Instance;
			// The second toast waits until the first has finished, so only "first" shows at once.
			toast.ShowToast("first");
			toast.ShowToast("second");
			Assert.Equal("first", toast.mToastText.text);
			game.Run("wait 0.15");
			// 0.15 s into the fade-in the backing is partly visible, between 0.3 and 0.5.
			Assert.InRange(toast.mBackFade.color.a, 0.3f, 0.5f);
			game.Run("wait 1");
			// After 1.15 s the backing has reached its full 0.8 and the text is opaque.
			Assert.Equal(0.8f, toast.mBackFade.color.a, 3);
			Assert.Equal(1, toast.mToastText.color.a, 3);
			game.Run("wait 1.2");
			// By 2.35 s the first toast has gone and the queued second one is showing.
			Assert.Equal("second", toast.mToastText.text);
			game.Run("wait 2.5");
			// At 4.85 s the second toast has faded out completely.
			Assert.Equal(0, toast.mBackFade.color.a, 3);
		}
	}

	[Fact]
	public void DialogsShowTextAndButtonsThatSendTheirMessages_ThreeShrink_NullCloses_Guard()
	{
		using (Session game = new Session())
		{
			GameObject target = new GameObject("Target");
			SceneManager.Instance.CreateDialog("Two?", new[] { target, null }, new[] { "Yes", "No" }, new[] { "btn_yes", "btn_no" });
			// A dialog is already open and no replace flag is passed, so this request has no
			// effect and "Two?" stays.
			SceneManager.Instance.CreateDialog("Ignored", new[] { target }, new[] { "Yes" }, new[] { "btn_yes" });
			game.Run("wait 0.1");
			DialogManager dialog = Session.One<DialogManager>();
			Assert.Equal("Two?", dialog.mDialogText.text);
			UnityEngine.Object[] buttons = UnityEngine.Object.FindObjectsOfType(typeof(DialogButton));
			Assert.Equal(2, buttons.Length);
			Assert.Equal("btn_no", ((DialogButton)buttons[1]).mText.text);
			// The second button found shows the "btn_no" label and sits 150 to the right of the
			// first.
			Assert.Equal(150, ((DialogButton)buttons[1]).transform.position.x - ((DialogButton)buttons[0]).transform.position.x, 3);
			game.Run("tap Yes");
			// Tapping Yes sends the message "Yes" to Target, which has no handler, so the engine
			// prints a no-receiver notice.
			Assert.Contains("SendMessage Yes has no receiver on Target", game.Output());
			game.Run("tap ClickClose", "wait 0.1");
			Assert.True(dialog == null);
			// Closing also clears the creation flag, so a later CreateDialog is accepted.
			Assert.False(SceneManager.Instance.mDialogCreateFlg);

			SceneManager.Instance.CreateDialog("Three?", new[] { target, target, target }, new[] { "A", "B", "C" }, new[] { "a", "b", "c" });
			game.Run("wait 0.1");
			DialogButton shrunk = (DialogButton)UnityEngine.Object.FindObjectsOfType(typeof(DialogButton))[0];
			// With three buttons each one shrinks to two thirds of its width, about 66.7 of 100.
			Assert.Equal(2f / 3, shrunk.GetSize().x / 100, 3);
			GameObject canceller = (GameObject)typeof(DialogManager).GetField("mButtonCanceller", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Session.One<DialogManager>());
			Assert.True(canceller.activeSelf);
			// The button canceller starts active and CloseButtonGuard switches it off.
			SceneManager.Instance.CloseButtonGuard();
			Assert.False(canceller.activeSelf);
			// The final true argument replaces the open dialog instead of being ignored.
			SceneManager.Instance.CreateDialog("Replaced", new[] { target }, new[] { "A" }, new[] { "a" }, true);
			game.Run("wait 0.1");
			Assert.Equal("Replaced", Session.One<DialogManager>().mDialogText.text);
		}
	}

	[Fact]
	public void TheJoyStickMovesWithinItsSizeGivesLengthAndDirectionAndReturnsOnRelease()
	{
		using (Session game = new Session())
		{
			GameObject back = new GameObject("StickBack");
			// The object stays inactive while it is wired up, so the joystick does not initialise
			// until mStickObj is set and the object is activated.
			back.SetActive(false);
			back.AddComponent<tk2dSprite>();
			back.AddComponent<tk2dSpriteController>();
			GameObject stick = new GameObject("Stick");
			stick.transform.parent = back.transform;
			stick.transform.position = new Vector3(500, 300, -5);
			stick.AddComponent<Collider>().size = new Vector3(60, 60, 1);
			JoyStickManager joy = back.AddComponent<JoyStickManager>();
			joy.mStickObj = stick;
			back.SetActive(true);
			// With the stick's 60-wide collider the joystick reports a travel size of 40.
			Assert.Equal(40, joy.mStickSize, 3);

			EngineDriver.SetInput(new Vector3(500, 300, 0), true);
			game.Run("wait 0.05");
			EngineDriver.SetInput(new Vector3(500, 320, 0), true);
			game.Run("wait 0.05");
			Assert.Equal(new Vector3(500, 320, -5), stick.transform.position);
			// A 20-unit push over a size of 40 gives a length of 20 / 40 = 0.5.
			Assert.Equal(0.5f, joy.MoveLength(), 3);
			EngineDriver.SetInput(new Vector3(600, 300, 0), true);
			game.Run("wait 0.05");
			// A 100-unit push is clamped to the size: 500 + 40 = 540, giving length 1 and
			// direction (1, 0). The stick keeps its z of -5 throughout.
			Assert.Equal(new Vector3(540, 300, -5), stick.transform.position);
			Assert.Equal(1, joy.MoveLength(), 3);
			Assert.Equal(new Vector2(1, 0), joy.MoveDir());
			EngineDriver.SetInput(new Vector3(600, 300, 0), false);
			game.Run("wait 0.05");
			// On release the stick returns to its starting point.
			Assert.Equal(new Vector3(500, 300, -5), stick.transform.position);
		}
	}

	static float AreaX() { return Session.One<Scene_StageSelect>().mScrollObject.transform.position.x; }

	[Fact]
	public void ScrollsFollowTheDragWithInertiaWithinTheirLimits_AndSnapToAnAnchor()
	{
		using (Session game = new Session())
		{
			game.Run("wait 1", "tap ClickStartButton", "wait 1.5", "drag AreaScroll -40 0", "wait 1.5");
			// A small drag away from the anchor springs back to x 320.
			Assert.Equal(320, AreaX(), 1);
			game.Run("drag AreaScroll 300 0");
			// A 300-unit drag is cut short of its full length: the area ends between 330 and 400
			// and then returns to 320.
			Assert.InRange(AreaX(), 330, 400);
			game.Run("wait 1.5");
			Assert.Equal(320, AreaX(), 1);

			Transform stages = Session.One<Scene_StageSelect>().mStageButtonScroll[0].transform;
			game.Run("drag StageButton1 0 100");
			float released = stages.position.y;
			game.Run("wait 0.05");
			// After release the stage list keeps moving by inertia.
			Assert.True(stages.position.y > released);
			game.Run("wait 2");
			Assert.InRange(stages.position.y, released, 700);
			game.Run("drag StageButton1 0 2000", "wait 3");
			// An oversized drag is clamped at the upper limit of 700.
			Assert.Equal(700, stages.position.y, 1);

			// a scroll on two axes still snaps to its anchor
			Session.One<Scene_StageSelect>().mScrollObject.mScrollTypeVertical = ScrollManager.SCROLL_TYPE.UP;
			game.Run("drag AreaScroll -300 0", "wait 1.5");
			// With a vertical scroll type also set, the horizontal snap still lands on -320.
			Assert.Equal(-320, AreaX(), 1);
		}
	}

	[Fact]
	public void TheTermsAreCreatedAsTheyScrollIntoViewFadeAtTheEdgeAndClose()
	{
		using (Session game = new Session())
		{
			game.Language("ja_JP.UTF-8");
			game.Run("wait 1", "tap ClickEndlessButton", "wait 1.5");
			GameObject terms = Session.One<ShopManager>().mUserPolicyAnchor;
			terms.SetActive(true);
			game.Run("wait 0.1");
			TextMesh[] lines = (TextMesh[])typeof(UserAgreementAnchorManager).GetField("mText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(terms.GetComponent<UserAgreementAnchorManager>());
			Assert.Equal("第1条（利用規約について）", lines[0].text);
			Assert.NotNull(lines[26]);
			Assert.Null(lines[40]);
			Assert.InRange(lines[27].color.a, 0, 0.99f);
			game.Run("drag TermsScroll 0 600", "wait 2");
			Assert.NotNull(lines[40]);
			game.Run("tap ClickCloseButton");
			Assert.False(terms.activeSelf);
		}
	}

	[Fact]
	public void TheCameraLetterboxesTheBaseOnceAndTellsTheWindowSize_LoadingLoadsSceneMain()
	{
		using (Session game = new Session())
		{
			GlobalCameraManager camera = Session.One<GlobalCameraManager>();
			Assert.Equal(640, camera.GetWindowWidth());
			Assert.Equal(new Vector3(640, 1136, 0), camera.GetWindowSize());
			Camera main = camera.GetMainCamera().camera;
			// With a 640 x 1136 window matching the base size, the main camera covers the whole
			// screen.
			camera.SetCameraGlobalRect(main);
			Assert.Equal(new Rect(0, 0, 1, 1), main.rect);

			GameObject go = new GameObject("OtherCamera");
			go.SetActive(false);
			GlobalCameraManager other = go.AddComponent<GlobalCameraManager>();
			other.SHOW_WINDOW_SIZE = true;
			other.mLeftBottomAnchor = go.transform;
			other.mRightTopAnchor = new GameObject("TopRight").transform;
			other.mRightTopAnchor.position = new Vector3(320, 568, 0);
			other.mWindowWidthText = go.AddComponent<tk2dTextMesh>();
			other.mWindowHeightText = new GameObject("Height").AddComponent<tk2dTextMesh>();
			go.SetActive(true);
			// The width is measured between the two anchors: 320 - 0 = 320.
			Assert.Equal("Width   : 320", other.mWindowWidthText.text);
			other.SetInit(1136, 1136);
			// Only the first SetInit takes effect, so the rect reflects the square 1136 x 1136
			// window and ignores the second call.
			other.SetInit(640, 1136);
			Rect rect = other.GetGlobalRect();
			// A 640-wide base in an 1136-wide window is letterboxed: width 640 / 1136 ≈ 0.563,
			// centred at x ≈ (1 - 0.563) / 2 ≈ 0.218.
			Assert.Equal((1 - 640f / 1136) / 2, rect.x, 4);
			Assert.Equal(640f / 1136, rect.width, 4);
			Assert.Equal(1, rect.height, 4);

			game.Run("tap ClickStartButton", "wait 1.5");
			SceneManager before = SceneManager.Instance;
			new GameObject("Loading").AddComponent<Scene_Loading>();
			game.Run("wait 1");
			// Starting the loading scene destroys the old SceneManager and loads Scene_Main, while
			// game.Scene still reports Scene_Title.
			Assert.True(before == null);
			Assert.Equal("Scene_Main", Application.loadedLevelName);
			Assert.Equal("Scene_Title", game.Scene);
		}
	}

	[Fact]
	public void FireworksGuideNumberExpandAndMaterialDepthEffectsRun()
	{
		using (Session game = new Session())
		{
			game.Run("wait 1", "tap ClickEndlessButton", "wait 1.5", "tap ClickStartButton", "wait 2");
			FireworksEffect fireworks = (FireworksEffect)UnityEngine.Object.Instantiate(Session.One<Main3DObjectManger>().mFireworksEffectPref, Vector3.zero, Quaternion.identity);
			game.Run("wait 0.05");
			FireworksExploEffect ball = fireworks.transform.GetChild(0).GetComponent<FireworksExploEffect>();
			float y = ball.transform.position.y;
			game.Run("wait 0.3");
			// The first explosion ball rises, and by 1.35 s it has been destroyed while the
			// fireworks still have children.
			Assert.True(ball.transform.position.y > y);
			game.Run("wait 1");
			Assert.True(ball == null);
			Assert.True(fireworks.transform.childCount > 0);

			GameObject guide = new GameObject("Guide");
			guide.AddComponent<MeshRenderer>();
			guide.AddComponent<GuideEffect>();
			// The collision handler is called directly with a null collision, which starts the
			// fade.
			guide.SendMessage("OnCollisionEnter", (Collision)null);
			game.Run("wait 0.25");
			Assert.InRange(guide.renderer.material.color.a, 0.01f, 0.99f);
			game.Run("wait 0.3");
			Assert.Equal(0, guide.renderer.material.color.a, 3);
			// Part way through, the guide is semi-transparent; by 0.55 s it is fully clear and
			// deactivated.
			Assert.False(guide.activeSelf);

			NumberExpandEffect expand = Make<NumberExpandEffect>("Expand");
			expand.mEffect = expand.gameObject.AddComponent<ParticleSystem>();
			expand.mNumberMaterial = new[] { new Material("n0"), new Material("n1"), new Material("n2") };
			expand.SetDelay(1.5f);
			expand.SetNumber(2);
			expand.Play();
			// SetNumber(2) selects the third material, "n2", and SetDelay becomes the particle
			// start delay.
			Assert.Equal("n2", expand.mEffect.renderer.material.name);
			Assert.Equal(1.5f, expand.mEffect.startDelay);
			Assert.True(expand.mEffect.isPlaying);

			GameObject depth = new GameObject("Depth");
			depth.SetActive(false);
			depth.AddComponent<MeshRenderer>();
			Material_Depth material = depth.AddComponent<Material_Depth>();
			// DEPTH is set before activation; the resulting queue 2005 is Unity's Geometry queue,
			// 2000, plus 5.
			Set(material, "DEPTH", 5);
			depth.SetActive(true);
			Assert.Equal(2005, depth.renderer.material.renderQueue);
		}
	}
}

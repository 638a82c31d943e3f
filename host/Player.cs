// The start's commands: runs frames and plays taps, drags, keys and the physics engine's part.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class Player
{
	/// <summary>
	/// One frame is a sixtieth of a second, so "wait 1.5" runs Math.Round(1.5 * 60) = 90 frames.
	/// </summary>
	const float FRAME = 1 / 60f;

	readonly TextWriter mOut;
	string mScene = "";
	DialogManager mDialog;

	public Player(TextWriter output) { mOut = output; }

	// Runs one command line; false when it is not known.
	public bool Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # are skipped silently and still count as known
		// commands.
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		mOut.WriteLine("> " + line.Trim());
		switch (w[0])
		{
			// Rounds to whole frames, so a wait under half a frame runs none. It stops early once
			// the game asks to quit.
			case "wait": for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 60); i > 0 && !EngineDriver.QuitRequested; i--) Frame(); break;
			case "tap": Tap(w[1], w.Length > 2 ? int.Parse(w[2]) : 1); break;
			case "drag": Drag(w[1], float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture)); break;
			// Keeps the pointer where it is with the button up, so only the key changes for this
			// frame.
			case "key": EngineDriver.SetInput(Input.mousePosition, false, (KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Frame(); break;
			case "goal": Goal(w[1]); break;
			case "fall": Fall(w[1]); break;
			case "hit": Touch(w[1], false); break;
			case "enter": Touch(w[1], true); break;
			// Stops every active body dead, then steps once so the stop takes effect.
			case "rest": foreach (Rigidbody body in All<Rigidbody>()) body.velocity = body.angularVelocity = Vector3.zero; Frame(); break;
			case "show": Show(); break;
			default: mOut.WriteLine("unknown command: " + w[0]); return false;
		}
		return true;
	}

	// One frame, then what changed on the screen: the scene shown, a dialog opened.
	public void Frame()
	{
		EngineDriver.Step(FRAME);
		string scene = SceneShown();
		// mScene starts empty, so the first real scene is always printed, and after that only
		// changes are.
		if (scene != mScene) mOut.WriteLine("scene: " + (mScene = scene));
		SceneManager manager = SingletonCustom<SceneManager>.Instance;
		// A dialog counts only while the scene manager says one was created.
		DialogManager dialog = manager != null && manager.mDialogCreateFlg ? Active<DialogManager>() : null;
		// Printed once when it appears. mDialog drops to null when it closes, so reopening prints
		// it again.
		if (dialog != null && dialog != mDialog) mOut.WriteLine("dialog: " + Flat(dialog.mDialogText.text));
		mDialog = dialog;
	}

	/// <summary>
	/// Only Environment.NewLine is joined; any other line break stays in the text.
	/// </summary>
	static string Flat(string text) { return text.Replace(Environment.NewLine, " "); }

	public static string SceneShown()
	{
		SceneManager manager = SingletonCustom<SceneManager>.Instance;
		if (manager == null) return "";
		for (int i = 0; i < manager.transform.childCount; i++)
		{
			GameObject go = manager.transform.GetChild(i).gameObject;
			// The first active child named Scene_* wins, with its (Clone) suffix removed.
			if (go.activeSelf && go.name.StartsWith("Scene_")) return Name(go);
		}
		return "";
	}

	static string Name(GameObject go) { return go.name.Replace("(Clone)", ""); }

	// Every active component of the type, in the order they were made.
	static List<T> All<T>() where T : Component
	{
		List<T> list = new List<T>();
		foreach (UnityEngine.Object c in UnityEngine.Object.FindObjectsOfType(typeof(T))) list.Add((T)c);
		return list;
	}

	static T Active<T>() where T : Component
	{
		List<T> list = All<T>();
		return list.Count > 0 ? list[0] : null;
	}

	// The active button whose message is the name (the n-th of them), else the active object of that name.
	public static GameObject Find(string name, int n = 1)
	{
		foreach (tk2dButtonController b in All<tk2dButtonController>())
		{
			// n counts only buttons whose message matches. n = 2 skips the first match.
			if (b.mMessageName == name && --n == 0) return b.gameObject;
		}
		// The fallback by name ignores n and gives the first object found, whatever component it
		// was reached through.
		foreach (Component c in All<Component>())
		{
			if (Name(c.gameObject) == name) return c.gameObject;
		}
		return null;
	}

	GameObject Need(string name, int n = 1)
	{
		GameObject go = Find(name, n);
		if (go == null) mOut.WriteLine("nothing active called " + name);
		return go;
	}

	// Screen point of an object: a plain mapping, screen x/y are world x/y.
	static Vector3 ScreenPoint(GameObject go) { return new Vector3(go.transform.position.x, go.transform.position.y, 0); }

	// True when the point lies on the screen, edges included; else says the object is off it.
	bool OnScreen(string name, Vector3 p)
	{
		// Both edges count as on screen: x from 0 to Game.WIDTH, y from 0 to Game.HEIGHT.
		if (p.x >= 0 && p.x <= Game.WIDTH && p.y >= 0 && p.y <= Game.HEIGHT) return true;
		mOut.WriteLine(name + " is off the screen");
		return false;
	}

	void Tap(string name, int n)
	{
		GameObject go = Need(name, n);
		// Need has already reported a missing object.
		if (go == null || !OnScreen(name, ScreenPoint(go))) return;
		Vector3 p = ScreenPoint(go);
		// Held down for three frames at the same point, then released on a fourth frame.
		for (int i = 0; i < 3; i++) { EngineDriver.SetInput(p, true); Frame(); }
		EngineDriver.SetInput(p, false);
		Frame();
	}

	void Drag(string name, float dx, float dy)
	{
		GameObject go = Need(name);
		if (go == null || !OnScreen(name, ScreenPoint(go))) return;
		Vector3 p = ScreenPoint(go);
		const int STEPS = 12;
		// Thirteen positions from p to p + (dx, dy). "drag MyPuck 0 -150" moves 12.5 per frame,
		// then releases at the end point on a 14th frame.
		for (int i = 0; i <= STEPS; i++) { EngineDriver.SetInput(p + new Vector3(dx, dy, 0) * i / STEPS, true); Frame(); }
		EngineDriver.SetInput(p + new Vector3(dx, dy, 0), false);
		Frame();
	}

	static MainObjectMyPuck MyPuck() { return Active<MainObjectMyPuck>(); }

	// Target puck N (from 1) of the stage played, else null.
	static MainObjectTargetPuck Target(string which)
	{
		MainPuckManager pucks = SingletonCustom<MainPuckManager>.Instance;
		MainObjectTargetPuck[] targets = pucks != null ? pucks.GetTargetPuck() : null;
		int no;
		// which must parse to a whole number from 1 to the target count; "me", 0 or too large
		// gives null.
		return targets != null && int.TryParse(which, out no) && no >= 1 && no <= targets.Length ? targets[no - 1] : null;
	}

	// A target puck (from 1) or the player's puck enters the goal's slowdown trigger.
	void Goal(string which)
	{
		MainSlowdownCheck goal = Active<MainSlowdownCheck>();
		// "me" picks the player's puck; any other text is a target number.
		Component puck = goal == null ? null : which == "me" ? MyPuck() : Target(which);
		if (puck == null) { mOut.WriteLine("no goal or puck " + which); return; }
		// No physics contact happens; both colliders get the message directly.
		Trigger(puck.collider, goal.collider, "OnTriggerEnter");
		Frame();
	}

	// A target puck (from 1) drops off the field: it falls well below its start height.
	void Fall(string which)
	{
		MainObjectTargetPuck puck = Target(which);
		if (puck == null) { mOut.WriteLine("no puck " + which); return; }
		puck.transform.position += new Vector3(0, -3, 0);
		Frame();
	}

	// The player's puck collides with the object (as a trigger once its collider is one) and leaves it again.
	void Touch(string name, bool trigger)
	{
		MainObjectMyPuck puck = MyPuck();
		GameObject other = Find(name);
		if (puck == null || other == null || other.collider == null) { mOut.WriteLine("no puck or object " + name); return; }
		// Taken as a trigger when asked for, or when either collider is a trigger.
		if (trigger || other.collider.isTrigger || puck.collider.isTrigger)
		{
			Trigger(puck.collider, other.collider, "OnTriggerEnter");
			Frame();
			Trigger(puck.collider, other.collider, "OnTriggerExit");
		}
		else
		{
			// Both sides get the same contact point, halfway between the two positions.
			Vector3 point = (puck.transform.position + other.transform.position) * 0.5f;
			puck.gameObject.SendMessage("OnCollisionEnter", new Collision(other.collider, point), SendMessageOptions.DontRequireReceiver);
			other.SendMessage("OnCollisionEnter", new Collision(puck.collider, point), SendMessageOptions.DontRequireReceiver);
			Frame();
			puck.gameObject.SendMessage("OnCollisionExit", new Collision(other.collider, point), SendMessageOptions.DontRequireReceiver);
			other.SendMessage("OnCollisionExit", new Collision(puck.collider, point), SendMessageOptions.DontRequireReceiver);
		}
		// A further frame after the exit messages, so their effects show.
		Frame();
	}

	static void Trigger(Collider a, Collider b, string message)
	{
		// DontRequireReceiver lets objects without a handler pass silently.
		a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
		b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
	}

	void Show()
	{
		mOut.WriteLine("scene: " + SceneShown());
		DialogManager dialog = Active<DialogManager>();
		mOut.WriteLine("dialog: " + (dialog != null ? Flat(dialog.mDialogText.text) : "none"));
		foreach (TextMesh page in All<TextMesh>())
		{
			// Help pages are text meshes named EndlessHelp*, or text meshes whose parent carries a
			// HelpManager.
			if (page.name.StartsWith("EndlessHelp") || (page.transform.parent != null && page.transform.parent.GetComponent<HelpManager>() != null)) mOut.WriteLine("help: " + page.text);
		}
		// The puck in use is printed counting from 1.
		mOut.WriteLine("SP: " + GameSaveData.GetPuckPoint() + ", puck in use: " + (PuckStatusManager.GetUsePuckNo() + 1));
		// Stock is read only while the main scene is shown.
		if (SceneShown() == "Scene_Main") mOut.WriteLine("stock left: " + SingletonCustom<MainPuckManager>.Instance.GetStockPuckNum());
		string stars = "stars:";
		for (int a = 0; a < Define.AREA_NUM; a++)
		{
			int sum = 0;
			// Negative saved values count as 0 in the sum.
			for (int s = 0; s < Define.STAGE_NUM; s++) sum += Math.Max(0, GameSaveData.LoadStageData(a, s));
			stars += " area " + (a + 1) + " " + sum;
		}
		mOut.WriteLine(stars);
		// The endless stage is printed counting from 1.
		mOut.WriteLine("endless: stage " + (GameSaveData.LoadEndlessNowData() + 1) + ", record " + GameSaveData.LoadEndlessClearData());
	}
}

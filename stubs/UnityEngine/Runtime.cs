// Stand-in for the Unity engine (UnityEngine): time, input, logging, saved preferences, the application,
// resources, and the frame driver that the start (host/) and the tests use in place of the engine's loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		internal static double sTime;

		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)sTime; } }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None, A, Escape }

	public static class Input
	{
		internal static Vector3 sMousePosition;
		internal static bool sMouse, sMouseBefore;
		internal static KeyCode sKeyDown;

		public static Vector3 mousePosition { get { return sMousePosition; } }
		public static bool GetMouseButton(int button) { return button == 0 && sMouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sMouse && !sMouseBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !sMouse && sMouseBefore; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == sKeyDown; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Saved to a file that the next start reads again: $STRIKEGATE_PREFS, else playerprefs.txt in the user's config folder.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> sData;
		static string sPath;

		static Dictionary<string, string> Data
		{
			get
			{
				if (sData == null) UseFile(Environment.GetEnvironmentVariable("STRIKEGATE_PREFS") ??
					Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "strikegate", "playerprefs.txt"));
				return sData;
			}
		}

		// Reads the saved preferences from the file (what a restart does); later saves go there.
		public static void UseFile(string path)
		{
			sPath = path;
			sData = new Dictionary<string, string>();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] kv = line.Split('\t');
				if (kv.Length == 2) sData[kv[0]] = Encoding.UTF8.GetString(Convert.FromBase64String(kv[1]));
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Data.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Data[key] = value.ToString(); }
		public static string GetString(string key, string defaultValue = "")
		{
			return Data.TryGetValue(key, out string v) ? v : defaultValue;
		}
		public static void SetString(string key, string value) { Data[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Data) lines.Add(kv.Key + "\t" + Convert.ToBase64String(Encoding.UTF8.GetBytes(kv.Value)));
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(sPath)));
			File.WriteAllLines(sPath, lines);
		}
	}

	public enum SystemLanguage { English, Japanese }
	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		internal static string sLoadLevel;

		// LANG starting with "ja" gives Japanese, anything else English.
		public static SystemLanguage systemLanguage
		{
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English; }
		}
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string loadedLevelName { get; internal set; }

		public static void OpenURL(string url) { Console.WriteLine("Application: open URL " + url); }

		public static void Quit()
		{
			Console.WriteLine("Application: quit");
			EngineDriver.QuitRequested = true;
		}

		// Loads the level at the end of the frame: every object goes, the level's builder makes the new ones.
		public static void LoadLevel(string name) { sLoadLevel = name; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> sAssets = new Dictionary<string, Object>();

		public static Object Load(string path) { return sAssets.TryGetValue(path, out Object o) ? o : null; }
		public static void UnloadUnusedAssets() { }
	}

	// The engine's loop, driven by the start and the tests.
	public static class EngineDriver
	{
		public static bool QuitRequested;
		public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();

		// Registers what Resources.Load(name) gives.
		public static void AddResource(string name, Object asset) { Resources.sAssets[name] = asset; }

		// The input that Input reports in the next frame: mouse/touch position and button, a key pressed.
		public static void SetInput(Vector3 mousePosition, bool pressed, KeyCode key = KeyCode.None)
		{
			Input.sMousePosition = mousePosition;
			Input.sMouse = pressed;
			Input.sKeyDown = key;
		}

		// Runs one frame of the given length.
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.sTime += deltaTime;
			Time.frameCount++;
			Engine.Frame();
			Input.sMouseBefore = Input.sMouse;
			Input.sKeyDown = KeyCode.None;
			if (Application.sLoadLevel != null)
			{
				string level = Application.sLoadLevel;
				Application.sLoadLevel = null;
				DestroyAll();
				Application.loadedLevelName = level;
				if (Levels.TryGetValue(level, out Action build)) build();
			}
		}

		// Every object goes at once (a level load, or a test's fresh start).
		public static void DestroyAll()
		{
			foreach (Component c in Engine.sComponents.ToArray())
			{
				Transform t = c.transform;
				while (t.mParent != null) t = t.mParent;
				if (!t.gameObject.mDestroyed) Engine.DestroyTree(t.gameObject, false);
			}
			Engine.sComponents.Clear();
			Engine.sDestroyQueue.Clear();
			QuitRequested = false;
			Input.sMouse = Input.sMouseBefore = false;
			Input.sKeyDown = KeyCode.None;
		}
	}
}

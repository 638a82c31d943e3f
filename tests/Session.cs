using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A start of the game (host/) with its own saved preferences, its output captured.
public sealed class Session : IDisposable
{
	/// <summary>
	/// Each session gets its own preferences file, so saves never carry from one test to another.
	/// </summary>
	public readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "strikegate-test-" + Guid.NewGuid().ToString("N") + ".txt");
	readonly StringWriter mOut = new StringWriter();
	/// <summary>
	/// Kept so Dispose can restore the console after output is redirected.
	/// </summary>
	readonly TextWriter mConsole = Console.Out;
	Player mPlayer;
	string mLanguage;
	bool mLanguageSet;

	public Session()
	{
		// Console output and LANG are process-wide, which is why test parallelization is disabled
		// for the assembly.
		Console.SetOut(mOut);
		PlayerPrefs.UseFile(PrefsPath);
		Start();
	}

	// The game quits (saving) and starts again over the same saved preferences.
	public void Restart()
	{
		// Saving before reopening the same file makes the new start read what the last run wrote.
		PlayerPrefs.Save();
		PlayerPrefs.UseFile(PrefsPath);
		Start();
	}

	void Start()
	{
		// These static values outlive a game start, so they are reset to keep one session from
		// leaking into the next.
		ScrollManager.SetAllDisableFlg(false);
		AdManager.Instance.SetVideoAdReady(false);
		Scene_Main.gsOmitStartDirectionFlg = false;
		// Output then holds only what this start printed.
		mOut.GetStringBuilder().Clear();
		Game.Start();
		mPlayer = new Player(mOut);
	}

	public void Run(params string[] lines)
	{
		// A failing step is reported with its own command text.
		foreach (string line in lines) Assert.True(mPlayer.Run(line), line);
	}

	// What was printed since the last call.
	public string Output()
	{
		string text = mOut.ToString();
		mOut.GetStringBuilder().Clear();
		return text;
	}

	public string Scene { get { return Player.SceneShown(); } }

	public static T Find<T>(string name) where T : Component { return Player.Find(name).GetComponent<T>(); }

	public static T One<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

	// The system language (LANG) until the session ends.
	public void Language(string lang)
	{
		// Only the first call records LANG, so Dispose restores the value from before the session,
		// not an intermediate one.
		if (!mLanguageSet) mLanguage = Environment.GetEnvironmentVariable("LANG");
		mLanguageSet = true;
		Environment.SetEnvironmentVariable("LANG", lang);
	}

	public void Dispose()
	{
		EngineDriver.DestroyAll();
		Console.SetOut(mConsole);
		if (mLanguageSet) Environment.SetEnvironmentVariable("LANG", mLanguage);
		File.Delete(PrefsPath);
	}
}

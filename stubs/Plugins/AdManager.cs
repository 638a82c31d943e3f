// Stand-in for the ad service: shows nothing and says on stdout what it was asked.
// No video ad is ready, so none plays and no reward is paid, unless a test's own call readies one.
using System;

public class AdManager
{
	public enum BANNER_POS { TOP, BOTTOM }

	static readonly AdManager sInstance = new AdManager();
	bool mVideoReady;

	public static AdManager Instance { get { return sInstance; } }

	static void Say(string what) { Console.WriteLine("AdManager: " + what); }

	public void ShowBanner(BANNER_POS pos, bool show = true) { Say("banner " + pos + (show ? " shown" : " hidden")); }
	public void ShowRectangle(BANNER_POS pos, bool show) { Say("rectangle " + pos + (show ? " shown" : " hidden")); }
	public void ShowInterstitial(int no) { Say("interstitial " + no); }
	public void FelloActive(bool active) { Say("Fello " + (active ? "on" : "off")); }
	public void ShowBead() { Say("bead"); }
	public void ShowShare(string title, string text) { Say("share " + title + Environment.NewLine + text); }

	public bool IsPlayVideoAd() { return mVideoReady; }

	public void PlayVideoAd()
	{
		Say(mVideoReady ? "video ad plays" : "no video ad is ready");
		mVideoReady = false;
	}

	// For a test's own call only.
	public void SetVideoAdReady(bool ready) { mVideoReady = ready; }
}

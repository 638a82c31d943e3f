// Stand-in for Google Play Games (sign-in, leaderboards, achievements): says on stdout what it was asked
// and keeps nothing on a server.
using System;

public class GoogleManager
{
	public static readonly GoogleManager instance = new GoogleManager();

	static void Say(string what) { Console.WriteLine("GooglePlayGames: " + what); }

	public void Connect() { Say("connect"); }
	public void ShowLeaderBoard(int board) { Say("show leaderboard " + board); }
	public void ShowAchivement() { Say("show achievements"); }
	public void SubmitLeaderBoard(int board, int score) { Say("submit leaderboard " + board + " score " + score); }
	public void UnlockAchivement(string id) { Say("unlock achievement " + id); }
}

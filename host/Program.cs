// The start: builds the game and plays the commands read from standard input until they end
// or the game quits.
using System;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Game.Start();
		Player player = new Player(Console.Out);
		string line;
		while (!EngineDriver.QuitRequested && (line = Console.ReadLine()) != null)
		{
			player.Run(line);
		}
		// Prefs are written once, after input ends or the game quits.
		PlayerPrefs.Save();
		return 0;
	}
}

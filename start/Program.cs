// The start of the game, the host's part: reads start/scenes.txt and runs the player from the first scene,
// taking the console's commands from standard input.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Player.ReadScenes(Path.Combine(AppContext.BaseDirectory, "scenes.txt"));
		Player.Boot();
		PlayerConsole.Run(Console.In, !Console.IsInputRedirected);
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// Runs the game from its first scene as the start program does, on a fresh player, prefs file and
// (when asked) a server stand-in of its own on free loopback ports.
public sealed class Play : IDisposable
{
	public readonly GameServer.Server server;
	public readonly string prefs = Path.GetTempFileName();

	public Play(bool withServer = true)
	{
		File.WriteAllText(prefs, "{}");
		Environment.SetEnvironmentVariable("PLAYER_PREFS", prefs);
		if (withServer)
		{
			server = new GameServer.Server(0, 0);
			server.Start();
			string to = "=127.0.0.1:" + server.HttpPort;
			Environment.SetEnvironmentVariable("GAME_HOSTS", "www.game-config.example" + to + ",203.0.113.10" + to + ",www.game-server.example" + to);
		}
		Restart();
	}

	// A new start of the game on the same prefs and server.
	public void Restart()
	{
		Player.Reset();
		Player.output = null;
		GlobalDefine.Instance = new GlobalDefine();
		Player.ReadScenes(Path.Combine(AppContext.BaseDirectory, "scenes.txt"));
		Player.Boot();
	}

	public void Wait(float seconds) { Player.Run(seconds); }

	// A new guest logs in and says no to the tutorial, as a player does: the main menu.
	public void GuestToMainMenu()
	{
		Wait(1);
		Do("click btnGuest");
		Wait(0.5f);
		Do("click btYes");
		Until(() => Player.Scenes().Contains("tutorialScene"));
		Wait(0.5f);
		Do("click bgScene6");
		Wait(0.5f);
	}

	public void Do(string command) { PlayerConsole.Do(command); Player.Frame(); }

	// Runs frames until the condition holds; false when it did not within the game time given.
	public bool Until(Func<bool> done, float seconds = 30f)
	{
		for (int i = 0; i < seconds * 30 && !done(); i++) Player.Frame();
		return done();
	}

	public List<string> Show()
	{
		int from = Player.log.Count;
		PlayerConsole.Show();
		return Player.log.Skip(from).ToList();
	}

	public string Label(string path)
	{
		string line = Show().LastOrDefault(l => l.StartsWith(path + " = ") || l.Contains("/" + path + " = "));
		return line == null ? null : line.Substring(line.IndexOf(" = ") + 3);
	}

	public bool Active(string name) { return Player.Target(name) != null; }

	public bool Logged(string text) { return Player.log.Any(l => l.Contains(text)); }

	public void Dispose()
	{
		Player.Reset();
		if (server != null) server.Stop();
		File.Delete(prefs);
	}
}

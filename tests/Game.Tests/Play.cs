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

// A second game: the start program in its own process, on the same server (the settings of this one, and the
// given "NAME=value" ones), typed into as a player would.
public sealed class SecondGame : IDisposable
{
	readonly System.Diagnostics.Process process;
	readonly List<string> output = new List<string>();
	readonly string prefs = Path.GetTempFileName();
	int marks, seen;

	public SecondGame(params string[] settings)
	{
		File.WriteAllText(prefs, "{}");
		System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Start.dll") + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
		info.Environment["PLAYER_PREFS"] = prefs;
		foreach (string s in settings) info.Environment[s.Split('=')[0]] = s.Substring(s.IndexOf('=') + 1);
		process = System.Diagnostics.Process.Start(info);
		process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.Add(e.Data); };
		process.BeginOutputReadLine();
	}

	// Types the commands until what they print holds the text (the other game's moves reach it in their own time).
	public bool Until(string text, params string[] lines)
	{
		for (int i = 0; i < 500; i++, System.Threading.Thread.Sleep(20))
			if (Do(lines).Any(l => l.Contains(text))) return true;
		return false;
	}

	// Types the commands, then waits until the game has run them; what it printed since the last call (the frame
	// that follows a command may print after the mark).
	public List<string> Do(params string[] lines)
	{
		string mark = "done" + ++marks;
		int from = seen;
		foreach (string line in lines.Concat(new[] { mark })) process.StandardInput.WriteLine(line);
		System.Threading.SpinWait.SpinUntil(() => { lock (output) return output.Skip(from).Any(l => l.EndsWith("unknown command: " + mark)); }, 60000);
		lock (output)
		{
			seen = output.Count;
			return output.Skip(from).ToList();
		}
	}

	public void Dispose()
	{
		if (!process.HasExited) process.Kill();
		process.Dispose();
		File.Delete(prefs);
	}
}

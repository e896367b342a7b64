// Starts the game server stand-in on 127.0.0.1 with the ports, the game version and the new monkey card announced
// from the environment (GAME_SERVER_PORT, GAME_SERVER_HTTP_PORT, GAME_VERSION, GAME_NEW_MONKEY) and runs until killed.
using System;
using System.Threading;

namespace GameServer
{
	static class Program
	{
		static string Setting(string name, string fallback)
		{
			return Environment.GetEnvironmentVariable(name) ?? fallback;
		}

		static void Main()
		{
			Server server = new Server(int.Parse(Setting("GAME_SERVER_PORT", "9933")), int.Parse(Setting("GAME_SERVER_HTTP_PORT", "8080")));
			server.GameVersion = Setting("GAME_VERSION", server.GameVersion);
			server.NewMonkey = Setting("GAME_NEW_MONKEY", server.NewMonkey);
			server.Start();
			Console.WriteLine("Game server stand-in (not the real game server), game version " + server.GameVersion);
			Console.WriteLine("SmartFox on 127.0.0.1:" + server.TcpPort + ", HTTP on 127.0.0.1:" + server.HttpPort);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}

// The setting GAME_HOSTS: the game's own hosts, named in its scripts, pointed at the server stand-in on this machine.
// Format: "name=host[:httpPort],name=host[:httpPort]"; the port applies to HTTP (WWW); a TCP connection keeps its own port.
// Loopback is always allowed; any other host is refused, as an offline device would refuse it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GameHosts
	{
		public const string Default = "www.game-config.example=127.0.0.1:8080,203.0.113.10=127.0.0.1:8080,www.game-server.example=127.0.0.1:8080";

		static Dictionary<string, string> Map()
		{
			Dictionary<string, string> map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string entry in (Environment.GetEnvironmentVariable("GAME_HOSTS") ?? Default).Split(','))
			{
				int eq = entry.IndexOf('=');
				if (eq > 0) map[entry.Substring(0, eq).Trim()] = entry.Substring(eq + 1).Trim();
			}
			return map;
		}

		static bool IsLoopback(string host) { return host == "localhost" || host.StartsWith("127.") || host == "::1"; }

		public static bool Resolve(string host, int port, out string realHost, out int realPort)
		{
			int httpPort;
			realPort = port;
			return Lookup(host, out realHost, out httpPort);
		}

		// the URL the game asked for, pointed at this machine; null when the host is refused
		public static string MapUrl(string url)
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https")) return null;
			string host;
			int port;
			if (!Lookup(uri.Host, out host, out port)) return null;
			UriBuilder b = new UriBuilder(uri) { Scheme = "http", Host = host, Port = port > 0 ? port : uri.Port };
			return b.Uri.ToString();
		}

		static bool Lookup(string name, out string host, out int httpPort)
		{
			host = name;
			httpPort = 0;
			if (IsLoopback(name)) return true;
			string target;
			if (!Map().TryGetValue(name, out target)) return false;
			int colon = target.LastIndexOf(':');
			host = colon > 0 ? target.Substring(0, colon) : target;
			if (colon > 0) httpPort = int.Parse(target.Substring(colon + 1));
			return IsLoopback(host);
		}
	}
}

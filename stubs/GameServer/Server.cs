// The game server stand-in: SmartFoxServer 2X with the game's zone extension ("1toSky"), answering from its own state
// in memory (it is not the real game server). Clients speak the wire format of Sfs2X.Protocol.SFSWire over TCP; the
// HTTP side (Http.cs) serves the config and the pictures. An extension request goes to the static method marked
// [Handles(cmd, type)], where type is the request's value under the key named like its cmd (PROTOCOL.md §0.2): add a
// handler by writing such a method in any file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol;

namespace GameServer
{
	public delegate void Handler(Session session, ISFSObject p);

	[AttributeUsage(AttributeTargets.Method)]
	public class HandlesAttribute : Attribute
	{
		public readonly string Cmd, Type;

		public HandlesAttribute(string cmd, string type)
		{
			Cmd = cmd;
			Type = type;
		}
	}

	public class Server
	{
		public readonly State State = new State();
		public string GameVersion = "1.91";
		public string NewMonkey = "-";
		public int TcpPort { get; private set; }
		public int HttpPort { get; private set; }
		readonly Dictionary<string, Handler> handlers = new Dictionary<string, Handler>();
		readonly List<Session> sessions = new List<Session>();
		TcpListener tcp, http;

		public Server(int tcpPort, int httpPort)
		{
			TcpPort = tcpPort;
			HttpPort = httpPort;
			foreach (Type t in typeof(Server).Assembly.GetTypes())
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					foreach (HandlesAttribute h in m.GetCustomAttributes(typeof(HandlesAttribute), false))
						handlers.Add(h.Cmd + "/" + h.Type, (Handler)Delegate.CreateDelegate(typeof(Handler), m));
		}

		public void Start()
		{
			tcp = new TcpListener(IPAddress.Loopback, TcpPort);
			http = new TcpListener(IPAddress.Loopback, HttpPort);
			tcp.Start();
			http.Start();
			TcpPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
			HttpPort = ((IPEndPoint)http.LocalEndpoint).Port;
			Accept(tcp, c => new Session(this, c).Run());
			Accept(http, c => Http.Serve(this, c));
		}

		public void Stop()
		{
			tcp.Stop();
			http.Stop();
			lock (sessions)
				foreach (Session s in sessions) s.Close();
		}

		void Accept(TcpListener listener, Action<TcpClient> serve)
		{
			new Thread(() => {
				try
				{
					while (true)
					{
						TcpClient c = listener.AcceptTcpClient();
						new Thread(() => serve(c)) { IsBackground = true }.Start();
					}
				}
				catch (Exception e) when (e is SocketException || e is InvalidOperationException)
				{
				}
			}) { IsBackground = true }.Start();
		}

		internal void Track(Session s, bool open)
		{
			lock (sessions)
				if (open) sessions.Add(s);
				else sessions.Remove(s);
		}

		internal void Receive(Session s, SFSObject msg)
		{
			string kind = msg.GetUtfString("a");
			if (kind == "login")
				Login.LogIn(s, msg.GetUtfString("user"), msg.GetUtfString("pass"), msg.GetUtfString("zone"), msg.GetSFSObject("params"));
			else if (kind == "logout")
				Login.LogOut(s);
			else if (kind == "ext" && s.User != null)
			{
				string cmd = msg.GetUtfString("cmd");
				ISFSObject p = msg.GetSFSObject("params");
				string type = p.GetUtfString(cmd) ?? "";
				Handler h;
				if (handlers.TryGetValue(cmd + "/" + type, out h)) h(s, p);
				else Console.WriteLine("no handler for cmd " + cmd + " type " + type);
			}
		}
	}

	public class Session
	{
		public readonly Server Server;
		public User User;
		readonly TcpClient client;
		readonly StreamWriter writer;
		long? offset;

		internal Session(Server server, TcpClient c)
		{
			Server = server;
			client = c;
			writer = new StreamWriter(c.GetStream()) { AutoFlush = true };
		}

		internal void Run()
		{
			Server.Track(this, true);
			try
			{
				StreamReader reader = new StreamReader(client.GetStream());
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					SFSObject msg = SFSWire.Decode(line);
					lock (Server.State)
					{
						try
						{
							// a game runs its own clock (1/30 s a frame): its requests are answered on it
							if (offset == null) offset = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - msg.GetLong("gt");
							State.SessionNow = offset + msg.GetLong("gt");
							Server.Receive(this, msg);
						}
						catch (Exception e)
						{
							Console.WriteLine("error answering " + line + ": " + e);
						}
						State.SessionNow = null;
					}
					SFSObject done = new SFSObject();
					done.PutUtfString("a", "done");
					SendMessage(done);
				}
			}
			catch (Exception)
			{
			}
			Close();
			Server.Track(this, false);
			lock (Server.State)
				if (User != null && User.Session == this) User.Session = null;
		}

		// an extension response on cmd; type (when not null) goes under the key named like the cmd
		public void Send(string cmd, string type, SFSObject p)
		{
			if (type != null) p.PutUtfString(cmd, type);
			SFSObject msg = new SFSObject();
			msg.PutUtfString("a", "ext");
			msg.PutUtfString("cmd", cmd);
			msg.PutSFSObject("params", p);
			SendMessage(msg);
		}

		internal void SendMessage(SFSObject msg)
		{
			try
			{
				lock (writer) writer.WriteLine(SFSWire.Encode(msg));
			}
			catch (Exception)
			{
			}
		}

		public void Close()
		{
			client.Close();
		}
	}

	public static class Objects
	{
		public static SFSObject Of(Dictionary<string, long> values)
		{
			SFSObject o = new SFSObject();
			foreach (KeyValuePair<string, long> kv in values) o.PutLong(kv.Key, kv.Value);
			return o;
		}

		public static SFSObject Of(Dictionary<string, int> values)
		{
			SFSObject o = new SFSObject();
			foreach (KeyValuePair<string, int> kv in values) o.PutInt(kv.Key, kv.Value);
			return o;
		}
	}
}

// Stand-in for Sfs2X.SmartFox (SmartFoxServer 2X C# client API): a TCP connection to the server stand-in
// (stubs/GameServer) in the wire format of Sfs2X.Protocol.SFSWire. Connect runs on a background thread; the network
// thread queues the events and only ProcessEvents dispatches them, on the caller's thread, as the real client does.
// The host asked for goes through GAME_HOSTS (UnityEngine.GameHosts); a refused host fails the connection at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
	public class SmartFox
	{
		readonly Queue<BaseEvent> queue = new Queue<BaseEvent>();
		readonly Dictionary<string, EventListenerDelegate> listeners = new Dictionary<string, EventListenerDelegate>();
		TcpClient tcp;
		StreamWriter writer;
		volatile bool connecting, connected;
		// requests sent and answered ("done"), events queued and taken so far; firstOfFrame is the first request of the
		// frame sentFrame, boundary the events queued before its answers (-1 until the requests before it are answered)
		int sent, answered, queued, taken, sentFrame = -1, firstOfFrame, boundary;

		public bool IsConnected { get { return connected; } }
		public bool IsConnecting { get { return connecting; } }
		public SFSUser MySelf { get; private set; }

		public void AddEventListener(string eventType, EventListenerDelegate listener)
		{
			EventListenerDelegate old;
			listeners.TryGetValue(eventType, out old);
			listeners[eventType] = old + listener;
		}

		public void RemoveAllEventListeners()
		{
			listeners.Clear();
		}

		// the stand-in has no automatic reconnection; the game turns it off anyway
		public void SetReconnectionSeconds(int seconds)
		{
		}

		public void Connect(ConfigData cfg)
		{
			if (connected || connecting) return;
			string host;
			int port;
			if (!UnityEngine.GameHosts.Resolve(cfg.Host, cfg.Port, out host, out port))
			{
				Enqueue(SFSEvent.CONNECTION, "success", false);
				return;
			}
			TcpClient c = new TcpClient();
			tcp = c;
			connecting = true;
			new Thread(() => Run(c, host, port)) { IsBackground = true }.Start();
		}

		public void Disconnect()
		{
			Drop(tcp, "manual");
		}

		public void Send(IRequest request)
		{
			StreamWriter w = writer;
			if (w == null) return;
			lock (queue)
			{
				if (sentFrame != UnityEngine.Time.frameCount)
				{
					sentFrame = UnityEngine.Time.frameCount;
					firstOfFrame = sent;
					boundary = answered == sent ? queued : -1;
				}
				sent++;
			}
			try
			{
				((BaseRequest)request).message.PutLong("gt", (long)(UnityEngine.Time.time * 1000));
				lock (w) w.WriteLine(SFSWire.Encode(((BaseRequest)request).message));
			}
			catch (Exception)
			{
			}
		}

		public void ProcessEvents()
		{
			// the server is on this machine: wait for the answers on their way, so that runs repeat; an answer takes a
			// frame at least, so what comes for a request of this very frame waits for the next
			bool sentNow = sentFrame == UnityEngine.Time.frameCount;
			int wanted = sentNow ? firstOfFrame : sent;
			SpinWait.SpinUntil(() => !connecting && (answered >= wanted || !connected), 10000);
			while (true)
			{
				BaseEvent evt;
				lock (queue)
				{
					if (queue.Count == 0 || (sentNow && taken >= boundary)) return;
					evt = queue.Dequeue();
					taken++;
				}
				EventListenerDelegate listener;
				if (listeners.TryGetValue(evt.Type, out listener)) listener(evt);
			}
		}

		void Run(TcpClient c, string host, int port)
		{
			StreamReader reader = null;
			try
			{
				c.Connect(host, port);
				reader = new StreamReader(c.GetStream());
			}
			catch (Exception)
			{
			}
			lock (queue)
			{
				if (c != tcp) return;
				connecting = false;
				connected = reader != null;
				Enqueue(SFSEvent.CONNECTION, "success", connected);
				if (!connected)
				{
					tcp = null;
					c.Close();
					return;
				}
				writer = new StreamWriter(c.GetStream()) { AutoFlush = true };
			}
			try
			{
				string line;
				while ((line = reader.ReadLine()) != null) Receive(SFSWire.Decode(line));
			}
			catch (Exception)
			{
			}
			Drop(c, "unknown");
		}

		void Receive(SFSObject msg)
		{
			switch (msg.GetUtfString("a"))
			{
			case "login":
				MySelf = new SFSUser(msg.GetInt("id"), msg.GetUtfString("name"));
				Enqueue(SFSEvent.LOGIN, "user", MySelf, "data", msg.GetSFSObject("data"));
				break;
			case "loginError":
				Enqueue(SFSEvent.LOGIN_ERROR, "error", msg.GetUtfString("error"));
				break;
			case "logout":
				MySelf = null;
				Enqueue(SFSEvent.LOGOUT);
				break;
			case "done":
				lock (queue)
					if (++answered == firstOfFrame) boundary = queued;
				break;
			case "ext":
				Enqueue(SFSEvent.EXTENSION_RESPONSE, "cmd", msg.GetUtfString("cmd"), "params", msg.GetSFSObject("params"));
				break;
			}
		}

		void Drop(TcpClient c, string reason)
		{
			lock (queue)
			{
				if (c == null || c != tcp) return;
				tcp = null;
				writer = null;
				MySelf = null;
				answered = sent;
				if (boundary < 0) boundary = queued;
				connecting = false;
				if (connected) Enqueue(SFSEvent.CONNECTION_LOST, "reason", reason);
				connected = false;
			}
			c.Close();
		}

		void Enqueue(string type, params object[] args)
		{
			Hashtable table = new Hashtable();
			for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
			lock (queue)
			{
				queue.Enqueue(new SFSEvent(type, table));
				queued++;
			}
		}
	}
}

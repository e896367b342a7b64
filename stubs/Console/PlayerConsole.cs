// The engine stand-in's screen and touch: prints what a player would see and takes typed commands
// (shared/DESIGN.md, "Running"): wait, show, click, press, type, drag, send, back, quit.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
	public static class PlayerConsole
	{
		static GameObject pressed;

		// Runs the player on the commands of a reader until it ends; a terminal's player keeps running between lines.
		public static void Run(TextReader input, bool realTime)
		{
			BlockingCollection<string> lines = new BlockingCollection<string>();
			Thread reader = new Thread(() => { string l; while ((l = input.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true };
			reader.Start();
			while (!Player.quitRequested)
			{
				string line;
				if (realTime ? lines.TryTake(out line, 33) : lines.TryTake(out line, -1))
				{
					if (!Do(line)) break;
					Player.Frame();
				}
				else if (lines.IsCompleted) break;
				else Player.Frame();
			}
			PlayerPrefs.Save();
		}

		// One command; false for quit.
		public static bool Do(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			string rest = w.Length > 1 ? w[1] : "";
			// a touch is read in the coming frame, as NGUI reads it in that frame's Update
			bool touch = w[0] != "wait";
			if (touch) Time.frames++;
			try { Command(w[0], rest); }
			finally { if (touch) Time.frames--; }
			return w[0] != "quit";
		}

		static void Command(string command, string rest)
		{
			// a press is held while time runs and the screen is read; the next touch lifts it
			if (command != "wait" && command != "show") Release();
			switch (command)
			{
			case "quit": break;
			case "wait": Player.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
			case "show": Show(); break;
			case "back": Input.keys.Add(KeyCode.Escape); break;
			case "click": Click(rest); break;
			case "press":
				pressed = Touchable(rest);
				if (pressed != null) pressed.SendMessage("OnPress", true);
				break;
			case "type":
				string[] t = rest.Split(new[] { ' ' }, 2);
				GameObject field = Touchable(t[0]);
				if (field != null) field.SendMessage("OnInput", t.Length > 1 ? t[1] : "");
				break;
			case "drag":
				string[] d = rest.Split(' ');
				GameObject from = Touchable(d[0]), to = d.Length > 1 ? Touchable(d[1]) : null;
				if (from != null && to != null) Drag(from, to);
				break;
			case "send":
				string[] s = rest.Split(new[] { ' ' }, 3);
				GameObject target = Touchable(s[0]);
				if (target != null && s.Length > 1) target.SendMessage(s[1], s.Length > 2 ? s[2] : null);
				break;
			default: Player.Print("unknown command: " + command); break;
			}
		}

		static void Release()
		{
			if (pressed != null) pressed.SendMessage("OnPress", false);
			pressed = null;
		}

		static GameObject Touchable(string name)
		{
			GameObject go = Player.Target(name);
			if (go == null) Player.Print("no active object " + name);
			return go;
		}

		static bool TakesTouch(GameObject go)
		{
			Collider c = go.components.OfType<Collider>().FirstOrDefault();
			if (c == null || c.enabled) return true;
			Player.Print(go.name + " takes no touch: its collider is off");
			return false;
		}

		public static void Click(string name)
		{
			GameObject go = Touchable(name);
			if (go == null || !TakesTouch(go)) return;
			go.SendMessage("OnPress", true);
			go.SendMessage("OnPress", false);
			go.SendMessage("OnClick");
		}

		static void Drag(GameObject from, GameObject to)
		{
			if (!TakesTouch(from)) return;
			from.SendMessage("OnPress", true);
			from.SendMessage("OnDrag", (Vector2)(to.transform.position - from.transform.position));
			UICamera.lastHit = new RaycastHit(to.GetComponent<Collider>());
			to.SendMessage("OnDrop", from);
			from.SendMessage("OnPress", false);
		}

		public static void Show()
		{
			Player.Print("scenes: " + string.Join(", ", Player.Scenes()));
			foreach (GameObject go in Player.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c is UILabel && ((UILabel)c).enabled && !string.IsNullOrEmpty(((UILabel)c).text))
						Player.Print(Player.PathOf(go) + " = " + ((UILabel)c).text);
					else if (c is UIInput)
						Player.Print(Player.PathOf(go) + " = " + ((UIInput)c).text);
				}
			}
		}
	}
}

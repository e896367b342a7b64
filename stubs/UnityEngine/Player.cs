// The engine stand-in's player: the frame loop (Awake/OnEnable, Start, FixedUpdate, Update, coroutines, LateUpdate,
// Invoke timers, Destroy, scene loads), the scenes of start/scenes.txt, and the blank placeholders that stand for
// the scene objects, prefabs and assets that are not here. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Player
	{
		class Entry { public string name; public bool hidden; public List<Type> scripts = new List<Type>(); }
		class Scene { public string name; public List<Entry> entries = new List<Entry>(); public Dictionary<string, string[]> settings = new Dictionary<string, string[]>(); }
		class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public string method; public Coroutine handle = new Coroutine(); public object wait; public float until; public int frame; }
		class Timer { public MonoBehaviour owner; public string method; public float due, repeat; }
		class Load { public string name; public bool additive; }
		class Building { public Scene scene; public List<GameObject> objects = new List<GameObject>(); public List<Component> scripts = new List<Component>(); public List<GameObject> entries = new List<GameObject>(); }

		public const int DefaultCount = 1;
		const int FillDepth = 3;

		static readonly List<Scene> sceneList = new List<Scene>();
		static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static List<Timer> timers = new List<Timer>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static List<Load> loads = new List<Load>();
		static List<Component> pendingWake;
		static Building building;
		static int created;
		static readonly Dictionary<GameObject, string> sceneOf = new Dictionary<GameObject, string>();
		static readonly Dictionary<GameObject, Building> builtBy = new Dictionary<GameObject, Building>();
		static readonly List<string> loadedScenes = new List<string>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static string loadedLevelName = "";
		public static bool quitRequested;
		public static readonly List<string> log = new List<string>();
		public static Action<string> output = Console.WriteLine;

		public static void Print(string line)
		{
			lock (log) log.Add(line);
			if (output != null) output(line);
		}

		// --- setting up -------------------------------------------------------------------------------------

		// Reads the scenes file; the first scene is the one the player starts with.
		public static void ReadScenes(string file)
		{
			try { Assembly.Load("Game"); } catch (Exception) { }
			sceneList.Clear();
			Scene current = null;
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.TrimEnd();
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				int colon = line.IndexOf(':');
				string[] words = line.Substring(colon + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (char.IsWhiteSpace(line[0]))
				{
					current.settings[line.Substring(0, colon).Trim()] = words;
					continue;
				}
				current = new Scene { name = line.Substring(0, colon).Trim() };
				sceneList.Add(current);
				foreach (string entry in words)
				{
					string word = entry.TrimStart('-');
					int eq = word.IndexOf('=');
					Entry e = new Entry { name = eq < 0 ? word : word.Substring(0, eq), hidden = word != entry };
					foreach (string s in (eq < 0 ? word.Substring(word.LastIndexOf('/') + 1) : word.Substring(eq + 1)).Split('+'))
					{
						Type t = FindType(s);
						if (t != null) e.scripts.Add(t);
						else if (eq >= 0) throw new Exception(file + ": no script " + s);
					}
					current.entries.Add(e);
				}
			}
		}

		// Drops every object and every pending thing: a fresh start for the next run.
		public static void Reset()
		{
			// the game ends as a quit ends it: OnDisable and OnDestroy, so nothing stays subscribed to a stand-in
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects = new List<GameObject>();
			routines = new List<Routine>();
			timers = new List<Timer>();
			doomed = new List<KeyValuePair<Object, float>>();
			loads = new List<Load>();
			pendingWake = null;
			building = null;
			sceneOf.Clear();
			builtBy.Clear();
			loadedScenes.Clear();
			loadedLevelName = "";
			quitRequested = false;
			lock (log) log.Clear();
			Time.now = 0f;
			Time.frames = 0;
			Time.timeScale = 1f;
			Input.keys.Clear();
			Random.seed = 0;
			Resources.Clear();
			PlayerPrefs.Reload();
		}

		// Loads the first scene, whose objects live for the whole game.
		public static void Boot()
		{
			Scene first = sceneList[0];
			loadedLevelName = first.name;
			loadedScenes.Add(first.name);
			Print("LoadLevel " + first.name);
			// Every root of the first scene is marked persistent, as though DontDestroyOnLoad were
			// called on it; in Unity, a later non-additive load destroys first-scene objects that
			// were not marked that way.
			foreach (GameObject go in Build(first)) go.persistent = true;
		}

		public static void Frame()
		{
			// Each frame runs FixedUpdate exactly once and then advances Time.now by one fixed
			// step, whereas Unity runs FixedUpdate zero or more times per frame depending on
			// elapsed time; keys put into Input count for this one frame only, since they are
			// cleared before the step.
			Time.frames++;
			Each("Start");
			Each("FixedUpdate");
			Each("Update");
			Resume(false);
			Each("LateUpdate");
			RunTimers();
			Resume(true);
			DestroyDue();
			ApplyLoads();
			Input.keys.Clear();
			Time.now += Time.step;
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = Mathf.CeilToInt(seconds / Time.step - 0.001f); i < n && !quitRequested; i++) Frame();
		}

		// --- objects ----------------------------------------------------------------------------------------

		internal static void Register(GameObject go)
		{
			go.order = ++created;
			objects.Add(go);
			if (building != null) building.objects.Add(go);
		}

		public static IEnumerable<GameObject> LiveObjects() { return objects.Where(o => !o.destroyed).ToArray(); }

		public static IEnumerable<string> Scenes()
		{
			return loadedScenes.Where(s => sceneOf.Any(p => p.Value == s && !p.Key.destroyed)).Distinct();
		}

		public static string PathOf(GameObject go)
		{
			Transform p = go.transform.parent;
			return p == null ? go.name : PathOf(p.gameObject) + "/" + go.name;
		}

		internal static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in objects.ToArray())
					if ((root.transform.parent == null || !name.StartsWith("/")) && root.name == parts[0] && root.activeInHierarchy)
					{
						Transform t = root.transform.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		// The active object a player means by a name or a path's end: the newest, as the newest popup is on top.
		public static GameObject Target(string name)
		{
			for (int i = objects.Count - 1; i >= 0; i--)
			{
				GameObject go = objects[i];
				if (go.activeInHierarchy && (go.name == name || ("/" + PathOf(go)).EndsWith("/" + name))) return go;
			}
			return null;
		}

		internal static void KeepAlive(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.persistent = true;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if ((object)obj != null) doomed.Add(new KeyValuePair<Object, float>(obj, Time.now + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				foreach (GameObject g in go.transform.Tree().Reverse())
				{
					foreach (Component k in g.components.ToArray()) Retire(k);
					g.destroyed = true;
				}
				go.transform.parent = null;
				objects.RemoveAll(o => o.destroyed);
			}
			else if (c != null && !(c is Transform))
			{
				Retire(c);
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Retire(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken)
			{
				if (mb.isActiveAndEnabled) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			c.destroyed = true;
			routines.RemoveAll(r => r.owner == c);
			timers.RemoveAll(t => t.owner == c);
		}

		static void DestroyDue()
		{
			List<KeyValuePair<Object, float>> due = doomed.Where(d => d.Value <= Time.now + 0.0001f).ToList();
			doomed.RemoveAll(d => due.Contains(d));
			foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
		}

		// --- behaviours -------------------------------------------------------------------------------------

		internal static void Awaken(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.awoken || c.go.isPrefab || !c.go.activeInHierarchy) return;
			if (pendingWake != null) { if (!pendingWake.Contains(c)) pendingWake.Add(c); return; }
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.isActiveAndEnabled) Call(mb, "OnEnable");
		}

		internal static void Enabled(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null) return;
			if (!mb.awoken) Awaken(mb);
			else Call(mb, "OnEnable");
		}

		internal static void Disabled(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken) return;
			Call(mb, "OnDisable");
			routines.RemoveAll(r => r.owner == mb && !mb.gameObject.activeInHierarchy);
		}

		static void Each(string message)
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || !mb.awoken || !mb.isActiveAndEnabled) continue;
					if (!mb.started)
					{
						mb.started = true;
						object r = Call(mb, "Start");
						if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, null);
					}
					if (message != "Start" && mb.isActiveAndEnabled) Call(mb, message);
				}
		}

		static MethodInfo Method(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		static object Call(Component c, string name) { return CallMessage(c, name, null); }

		// Calls a message method as Unity does: with the argument when it takes one; an exception is logged.
		internal static object CallMessage(Component c, string name, object arg)
		{
			MethodInfo m = Method(c.GetType(), name, 1);
			object[] args = new object[] { arg };
			if (m == null || (arg == null && m.GetParameters()[0].ParameterType.IsValueType)) { m = Method(c.GetType(), name, 0); args = null; }
			if (m == null) return null;
			// Unlike Unity's SendMessage, a string argument is converted to a primitive
			// parameter's type with the invariant culture, so "3" reaches an int parameter as 3.
			if (args != null && arg is string && m.GetParameters()[0].ParameterType != typeof(string) && m.GetParameters()[0].ParameterType.IsPrimitive)
				args[0] = Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Fail(e.InnerException); }
			catch (ArgumentException e) { Fail(e); }
			return null;
		}

		static void Fail(Exception e)
		{
			string[] stack = (e.StackTrace ?? "").Split('\n');
			Print(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", stack.Take(4)));
		}

		// --- coroutines and timers --------------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Routine r = new Routine { owner = owner, method = method };
			if (routine == null) { r.handle.done = true; return r.handle; }
			r.stack.Push(routine);
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		static void Step(Routine r)
		{
			while (true)
			{
				IEnumerator top = r.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Fail(e); Finish(r); return; }
				if (!moved)
				{
					r.stack.Pop();
					if (r.stack.Count == 0) { Finish(r); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
				r.wait = y;
				r.frame = Time.frames;
				if (y is WaitForSeconds) r.until = Time.now + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		static void Finish(Routine r)
		{
			r.handle.done = true;
			routines.Remove(r);
			foreach (Routine w in routines.Where(w => w.wait == r.handle).ToArray()) Step(w);
		}

		static bool Ready(Routine r, bool endOfFrame)
		{
			if (r.wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || r.frame >= Time.frames) return false;
			if (r.wait is WaitForSeconds) return Time.now + 0.0001f >= r.until;
			// the hosts are on this machine: a frame waits for an answer on its way, so that runs repeat
			if (r.wait is WWW) return System.Threading.SpinWait.SpinUntil(() => ((WWW)r.wait).isDone, 10000);
			if (r.wait is Coroutine) return ((Coroutine)r.wait).done;
			return true;
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { Finish(r); continue; }
				if (Ready(r, endOfFrame)) Step(r);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string method)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner && (method == null || r.method == method)).ToArray()) Finish(r);
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner && r.stack.Contains(routine)).ToArray()) Finish(r);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			timers.Add(new Timer { owner = owner, method = method, due = Time.now + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			timers.RemoveAll(t => t.owner == owner && (method == null || t.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return timers.Any(t => t.owner == owner && t.method == method);
		}

		static void RunTimers()
		{
			foreach (Timer t in timers.ToArray())
			{
				if (!timers.Contains(t) || t.due > Time.now + 0.0001f) continue;
				if (t.repeat > 0) t.due += t.repeat;
				else timers.Remove(t);
				if (!t.owner.destroyed) Call(t.owner, t.method);
			}
		}

		// --- scenes -----------------------------------------------------------------------------------------

		internal static void RequestLoad(string name, bool additive)
		{
			loads.Add(new Load { name = name, additive = additive });
		}

		static void ApplyLoads()
		{
			while (loads.Count > 0)
			{
				Load l = loads[0];
				loads.RemoveAt(0);
				Scene s = sceneList.FirstOrDefault(x => x.name == l.name);
				if (s == null)
				{
					Print("Error: Level '" + l.name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
					continue;
				}
				Print((l.additive ? "LoadLevelAdditive " : "LoadLevel ") + l.name);
				if (!l.additive)
				{
					foreach (GameObject go in objects.ToArray())
						if (!go.destroyed && !go.persistent && go.transform.parent == null) DestroyNow(go);
					doomed.RemoveAll(d => d.Key.destroyed);
					// A non-additive load keeps the first scene in the list, because its
					// persistent roots survive the destruction above.
					loadedScenes.RemoveAll(n => n != sceneList[0].name);
					loadedLevelName = l.name;
				}
				loadedScenes.Add(l.name);
				Build(s);
			}
		}

		static List<GameObject> Build(Scene s)
		{
			Building b = new Building { scene = s };
			// Awake and OnEnable are held in pendingWake until every entry of the scene exists and
			// Fill has run, so a script's Awake can find the rest of the scene; the entries are
			// empty placeholder objects that carry only the listed scripts, not Unity's serialized
			// scene contents.
			List<Component> wake = pendingWake = new List<Component>();
			building = b;
			List<Component> scripts = b.scripts;
			foreach (Entry e in s.entries)
			{
				GameObject go = null;
				foreach (string part in e.name.Split('/'))
				{
					GameObject parent = go;
					go = b.objects.FirstOrDefault(o => o.name == part && o.transform.parent == (parent == null ? null : parent.transform));
					if (go != null) continue;
					go = new GameObject(part) { placeholder = true };
					go.transform.parent = parent == null ? null : parent.transform;
					if (parent == null) { sceneOf[go] = s.name; builtBy[go] = b; }
					b.entries.Add(go);
				}
				if (e.hidden) go.SetActive(false);
				foreach (Type t in e.scripts) scripts.Add(go.AddComponentInternal(t, false));
			}
			List<GameObject> roots = b.entries.Where(o => o.transform.parent == null).ToList();
			foreach (Component c in scripts) Fill(c, b, 0);
			foreach (Component c in scripts) if (!wake.Contains(c)) wake.Add(c);
			building = null;
			pendingWake = null;
			foreach (Component c in wake) Awaken(c);
			return roots;
		}

		static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}
	}
}

// Stand-in for UnityEngine.GameObject (Unity 4): components, activation, SendMessage, Find.
// A placeholder (a blank stand-in for a scene object or prefab that is not here) grows any component asked of it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool placeholder;
		internal bool isPrefab;
		internal bool persistent;
		internal int order;
		bool _activeSelf = true;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			isPrefab = prefab;
			AddComponentInternal(typeof(Transform), false);
			if (!prefab) Player.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public bool activeSelf { get { return _activeSelf; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isPrefab || !_activeSelf) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			List<Behaviour> before = ActiveBehaviours();
			_activeSelf = value;
			List<Behaviour> after = ActiveBehaviours();
			foreach (Behaviour b in before) if (!after.Contains(b)) Player.Disabled(b);
			foreach (Behaviour b in after) if (!before.Contains(b)) Player.Enabled(b);
		}

		List<Behaviour> ActiveBehaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			if (!activeInHierarchy) return list;
			foreach (GameObject go in transform.Tree())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Behaviour) list.Add((Behaviour)c);
			return list;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return AddComponentInternal(type, true); }

		internal Component AddComponentInternal(Type type, bool wake)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.name = name;
			c.go = this;
			components.Add(c);
			if (wake) Player.Awaken(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			// On a placeholder with no matching component, a new one is grown and returned,
			// whereas Unity's GetComponent returns null.
			if (placeholder && !destroyed) return Player.Grow(this, type);
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed) list.Add((T)(object)c);
			// A placeholder holding none of the type gets one grown here, whereas Unity returns an
			// empty array.
			if (list.Count == 0 && placeholder && !destroyed) list.Add((T)(object)Player.Grow(this, typeof(T)));
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			foreach (GameObject go in transform.Tree())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T && !c.destroyed) return (T)(object)c;
			if (placeholder && !destroyed) return (T)(object)Player.Grow(this, typeof(T));
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			foreach (GameObject go in transform.Tree())
				if (includeInactive || go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T && !c.destroyed) list.Add((T)(object)c);
			return list.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		/// <summary>
		/// The options argument is never read, so a message with no receiver passes silently even
		/// under RequireReceiver, whereas Unity logs an error for it.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Player.CallMessage(c, methodName, value);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			foreach (GameObject go in transform.Tree()) go.SendMessage(methodName, value);
		}

		public static GameObject Find(string name) { return Player.Find(name); }

		internal override Object CloneAsset() { return Player.CloneTree(this); }
	}
}

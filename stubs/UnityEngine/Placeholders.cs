// The engine stand-in's blank placeholders for the scene objects, prefabs and assets that are not here
// (shared/DESIGN.md, "Blank placeholders"), and Instantiate's copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Player
	{
		static Building growing;

		// Resources.Load: a blank prefab of that type, or a blank asset.
		internal static Object Placeholder(string name, Type type)
		{
			// Unity's Resources.Load returns null when no asset is at the path. Here a named blank
			// object of the asked type comes back instead. For a Component type, the component is
			// taken from a new placeholder prefab, which grows it on request.
			if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(name, true) { placeholder = true };
			if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = new GameObject(name, true) { placeholder = true };
				return prefab.GetComponent(type);
			}
			return Blank(type, name);
		}

		static Object Blank(Type type, string name)
		{
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		static Type Concrete(Type type)
		{
			if (!type.IsAbstract && !type.IsInterface) return type;
			if (type == typeof(Collider)) return typeof(BoxCollider);
			foreach (Assembly a in new[] { type.Assembly }.Concat(AppDomain.CurrentDomain.GetAssemblies()))
				foreach (Type t in a.GetTypes())
					if (type.IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && typeof(Component).IsAssignableFrom(t)) return t;
			throw new InvalidOperationException("no component for " + type);
		}

		// A component asked of a placeholder: made blank the first time, its own fields filled.
		internal static Component Grow(GameObject go, Type type)
		{
			Component c = go.AddComponentInternal(Concrete(type), false);
			Building scene;
			builtBy.TryGetValue(go.transform.root.gameObject, out scene);
			Fill(c, growing ?? building ?? scene, 1);
			Awaken(c);
			return c;
		}

		internal static GameObject GrowChild(GameObject parent, string name)
		{
			GameObject child = new GameObject(name, parent.isPrefab) { placeholder = true };
			child.transform.parent = parent.transform;
			return child;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || f.IsDefined(typeof(HideInInspector), true)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static bool IsObjectType(Type t) { return typeof(Object).IsAssignableFrom(t); }

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) yield return f;
		}

		// Fills a script's null serialized fields: scene references by name or by type, else blank placeholders.
		static void Fill(Component c, Building scene, int depth)
		{
			if (!(c is MonoBehaviour) || depth > FillDepth) return;
			Building was = growing;
			growing = scene;
			try
			{
				foreach (FieldInfo f in SerializedFields(c.GetType()))
				{
					Type ft = f.FieldType;
					object v = f.GetValue(c);
					string[] setting = null;
					if (scene != null && !scene.scene.settings.TryGetValue(c.gameObject.name + "." + f.Name, out setting))
						scene.scene.settings.TryGetValue(c.GetType().Name + "." + f.Name, out setting);
					// Unity also turns a null serialized string into "", as here. A null
					// Object-typed field, though, stays null in Unity, while the next branch
					// resolves it by name or type, or grows a placeholder for it.
					if (ft == typeof(string)) { if (setting != null) f.SetValue(c, string.Join(" ", setting)); else if (v == null) f.SetValue(c, ""); }
					else if (IsObjectType(ft)) { if ((Object)v == null) f.SetValue(c, Resolve(c, ft, setting != null ? setting[0] : f.Name, scene, depth)); }
					else if (ft.IsEnum) { if (setting != null) f.SetValue(c, Enum.Parse(ft, setting[0])); }
					else if (ft.IsPrimitive) { if (setting != null) f.SetValue(c, Convert.ChangeType(setting[0], ft, System.Globalization.CultureInfo.InvariantCulture)); }
					else if (ft.IsArray) f.SetValue(c, FillList(c, ft.GetElementType(), f.Name, (IList)v, setting, scene, depth, true));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(c, FillList(c, ft.GetGenericArguments()[0], f.Name, (IList)v, setting, scene, depth, false));
				}
			}
			finally { growing = was; }
		}

		static IList FillList(Component c, Type et, string field, IList list, string[] setting, Building scene, int depth, bool array)
		{
			// A null array or list of Object elements gets DefaultCount entries here, each
			// resolved or grown, whereas Unity gives an unassigned serialized array or list zero
			// elements.
			int count = list != null ? list.Count : DefaultCount;
			string[] names = null;
			int n;
			if (setting != null && setting.Length == 1 && int.TryParse(setting[0], out n) && IsObjectType(et)) count = n;
			else if (setting != null) { names = setting; count = setting.Length; }
			if (list != null && setting == null && !IsObjectType(et)) return list;
			if (list == null && setting == null && !IsObjectType(et)) count = 0;
			IList result = array ? (IList)Array.CreateInstance(et, count) : (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
			for (int i = 0; i < count; i++)
			{
				object v = list != null && i < list.Count ? list[i] : null;
				if (IsObjectType(et) && (Object)v == null) v = Resolve(c, et, names != null ? names[i] : field + i, scene, depth);
				else if (v == null && names != null) v = Convert.ChangeType(names[i], et, System.Globalization.CultureInfo.InvariantCulture);
				else if (v == null && et.IsValueType) v = Activator.CreateInstance(et);
				if (array) result[i] = v; else result.Add(v);
			}
			return result;
		}

		static Object Resolve(Component c, Type type, string name, Building scene, int depth)
		{
			GameObject named = scene == null ? null : scene.entries.FirstOrDefault(o => o.name == name && o.transform.parent == c.transform)
				?? scene.entries.FirstOrDefault(o => o.name == name)
				?? scene.entries.FirstOrDefault(o => string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase));
			if (type == typeof(GameObject))
				return named ?? GrowChild(c.gameObject, name);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (named != null) return named.GetComponent(type);
				if (scene != null)
					foreach (Component k in scene.scripts.OrderBy(k => k.gameObject == c.gameObject))
						if (type.IsInstanceOfType(k)) return k;
				GameObject child = GrowChild(c.gameObject, name);
				Component made = child.AddComponentInternal(Concrete(type), false);
				Fill(made, scene, depth + 1);
				Awaken(made);
				return made;
			}
			return Blank(type, name);
		}

		// --- Instantiate ------------------------------------------------------------------------------------

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null) return original.CloneAsset();
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (object o in map.Values.ToArray())
				if (o is Component) Remap((Component)o, map);
			List<Component> wake = map.Values.OfType<MonoBehaviour>().Cast<Component>().ToList();
			foreach (Component c in wake) Awaken(c);
			return original is Component ? (Object)map[original] : copy;
		}

		internal static GameObject CloneTree(GameObject go) { return (GameObject)Clone(go, null, null); }

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name) { placeholder = source.placeholder, layer = source.layer, tag = source.tag };
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			ct.parent = parent;
			ct.localPosition = st.localPosition;
			ct.localScale = st.localScale;
			ct.localRotation = st.localRotation;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component k = ShallowCopy(c);
				k.go = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			if (!source.activeSelf) copy.SetActive(false);
			foreach (Transform child in st.children.ToArray())
				if (!child.destroyed) CopyTree(child.gameObject, ct, map);
			return copy;
		}

		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		// A stand-in's component keeps all its state; a game script gets its serialized fields, as Unity copies them.
		static Component ShallowCopy(Component c)
		{
			Component k;
			if (c.GetType().Assembly == typeof(Player).Assembly)
			{
				k = (Component)memberwise.Invoke(c, null);
				// but no handlers: Unity serializes no delegate (an NGUI listener's onClick stays with the original)
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(k, null);
			}
			else
			{
				k = (Component)Activator.CreateInstance(c.GetType(), true);
				foreach (FieldInfo f in SerializedFields(c.GetType())) f.SetValue(k, f.GetValue(c));
				if (c is Behaviour) ((Behaviour)k).enabled = ((Behaviour)c).enabled;
			}
			k.name = c.name;
			k.destroyed = false;
			if (k is MonoBehaviour) { ((MonoBehaviour)k).awoken = false; ((MonoBehaviour)k).started = false; }
			return k;
		}

		static void Remap(Component k, Dictionary<object, object> map)
		{
			for (Type t = k.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "go" && t == typeof(Component)) continue;
					object v = f.GetValue(k);
					if (v == null) continue;
					object mapped;
					if (map.TryGetValue(v, out mapped)) f.SetValue(k, mapped);
					else if (v is Array && f.FieldType.IsArray)
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) != null && map.TryGetValue(a.GetValue(i), out mapped)) a.SetValue(mapped, i);
						f.SetValue(k, a);
					}
					else if (v is IList && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
					{
						IList l = (IList)Activator.CreateInstance(f.FieldType);
						foreach (object e in (IList)v) l.Add(e != null && map.TryGetValue(e, out mapped) ? mapped : e);
						f.SetValue(k, l);
					}
				}
		}
	}
}

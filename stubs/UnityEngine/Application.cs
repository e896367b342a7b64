// Stand-in for Unity 4's Application, Resources and PlayerPrefs. It plays the Android player; scenes come
// from start/scenes.txt (see Player); PlayerPrefs live in the file named by the setting PLAYER_PREFS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// These are fixed values in this stub: the platform is always Android and isEditor is
		/// always false, where Unity reports the platform it actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get { return Player.loadedLevelName; } }
		/// <summary>
		/// The system temp folder here, not Unity's per-application data folder.
		/// </summary>
		public static string persistentDataPath { get { return Path.GetTempPath(); } }
		public static void LoadLevel(string name) { Player.RequestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Player.RequestLoad(name, true); }
		public static void OpenURL(string url) { Player.Print("OpenURL: " + url); }
		public static void Quit() { Player.Print("Application.Quit"); Player.quitRequested = true; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			Object o;
			// Any path yields a placeholder from Player, cached per type and path, where Unity
			// returns null for an asset it cannot find.
			if (!loaded.TryGetValue(key, out o) || o == null)
				loaded[key] = o = Player.Placeholder(path.Substring(path.LastIndexOf('/') + 1), type);
			return o;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
		internal static void Clear() { loaded.Clear(); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file;

		public static string path
		{
			get { return Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "player.prefs"; }
		}

		static Dictionary<string, string> Values()
		{
			if (values == null || file != path)
			{
				file = path;
				values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
			}
			return values;
		}

		static string Get(string key) { string v; return Values().TryGetValue(key, out v) ? v : null; }
		static void Set(string key, string v) { Values()[key] = v; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key); int i; return v != null && int.TryParse(v, out i) ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key); float f; return v != null && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static bool HasKey(string key) { return Get(key) != null; }
		public static void DeleteKey(string key) { Values().Remove(key); }
		public static void DeleteAll() { Values().Clear(); }
		public static void Save() { File.WriteAllText(Values() == null ? path : file, JsonSerializer.Serialize(values)); }
		internal static void Reload() { values = null; }
	}
}

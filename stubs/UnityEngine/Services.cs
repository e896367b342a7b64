// Stand-in for Unity 4's static services: Time, Random, Debug, Screen, Input and the enums the game reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public const float step = 1f / 30f;
		internal static float now;
		internal static int frames;
		public static float deltaTime { get { return step * timeScale; } }
		public static float fixedDeltaTime { get { return step; } }
		public static float time { get { return now; } }
		public static float realtimeSinceStartup { get { return now; } }
		/// <summary>
		/// Time.time, realtimeSinceStartup and timeSinceLevelLoad all return one clock, which
		/// advances one step per frame whatever timeScale is; in Unity, time is scaled, realtime is
		/// not, and timeSinceLevelLoad restarts at each load.
		/// </summary>
		public static float timeSinceLevelLoad { get { return now; } }
		public static int frameCount { get { return frames; } }
		public static float timeScale = 1f;
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random(0);
		public static int seed { set { rng = new System.Random(value); } }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static float value { get { return (float)rng.NextDouble(); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Player.Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Player.Print("Warning: " + message); }
		public static void LogError(object message) { Player.Print("Error: " + message); }
		public static void LogException(Exception e) { Player.Print("Exception: " + e); }
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool multiTouchEnabled = true;
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
	}

	public enum KeyCode { None = 0, Escape = 27, Menu = 319, Home = 278 }
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
}

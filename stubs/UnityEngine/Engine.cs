// Stand-in for UnityEngine's engine services: Debug, Time, Screen, Application, Input,
// PlayerPrefs, SystemInfo and Caching. The engine loop (Loop.cs) advances time and input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// The log goes to standard error, so the Host's own output stays apart.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		internal static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
	}

	/// <summary>
	/// Each frame adds the fixed step times timeScale to the game time, and the fixed step to
	/// the real time, so runs repeat exactly.
	/// </summary>
	public static class Time
	{
		internal static double clock;

		public static float time { get { return (float)clock; } }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return (float)clock; } }

		internal static void Advance(float step)
		{
			deltaTime = step * timeScale;
			clock += deltaTime;
			realtimeSinceStartup += step;
		}

		internal static void Reset()
		{
			clock = 0;
			deltaTime = 0f;
			timeScale = 1f;
			realtimeSinceStartup = 0f;
		}
	}

	/// <summary>
	/// A 640 x 960 portrait screen unless the Host sets another.
	/// </summary>
	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; }
		public static int targetFrameRate { get; set; }

		// No browser here: the address is logged.
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		/// <summary>
		/// Sends OnApplicationQuit to the scripts, saves PlayerPrefs and tells the loop to stop.
		/// </summary>
		public static void Quit()
		{
			foreach (GameObject go in EngineLoop.objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) go.BroadcastMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
			PlayerPrefs.Save();
			EngineLoop.quitRequested = true;
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Escape = 27,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}

	/// <summary>
	/// One finger, reported both as touch 0 and as mouse button 0, a second finger (touch 1) for
	/// a pinch, and the keys pressed this frame; the Host sets them for the next frame through the
	/// engine loop.
	/// </summary>
	public static class Input
	{
		internal static Vector2 pendingPosition;
		internal static bool pendingDown;
		internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		internal static Vector2 pendingSecond;
		internal static bool pendingSecondDown;
		private static Vector2 position, lastPosition, second;
		private static bool down, wasDown, secondDown;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static int touchCount { get { return (down || wasDown ? 1 : 0) + (secondDown ? 1 : 0); } }
		public static Vector3 mousePosition { get { return position; } }

		public static Touch GetTouch(int index)
		{
			Touch t = new Touch();
			if (index == 1)
			{
				t.position = second;
				t.phase = TouchPhase.Moved;
				return t;
			}
			t.position = position;
			t.phase = down && !wasDown ? TouchPhase.Began : !down ? TouchPhase.Ended : position != lastPosition ? TouchPhase.Moved : TouchPhase.Stationary;
			return t;
		}

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && down; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down && !wasDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !down && wasDown; }

		internal static void NextFrame()
		{
			lastPosition = position;
			wasDown = down;
			position = pendingPosition;
			down = pendingDown;
			second = pendingSecond;
			secondDown = pendingSecondDown;
			keys = new HashSet<KeyCode>(pendingKeys);
			pendingKeys.Clear();
		}

		internal static void Reset()
		{
			pendingPosition = position = lastPosition = Vector2.zero;
			pendingDown = down = wasDown = pendingSecondDown = secondDown = false;
			pendingKeys.Clear();
			keys.Clear();
		}
	}

	/// <summary>
	/// Kept in memory; Save writes them to the file that filePath names (the Host's --prefs),
	/// and setting filePath reads that file back. Without a file they live for the run only.
	/// </summary>
	public static class PlayerPrefs
	{
		// Each key holds its type ("i", "f" or "s") and its value as text.
		private static Dictionary<string, string[]> prefs = new Dictionary<string, string[]>();
		private static string path;

		public static string filePath
		{
			get { return path; }
			set
			{
				path = value;
				prefs = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)) : new Dictionary<string, string[]>();
			}
		}

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, "i"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, "f"); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, "s") ?? defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = new string[] { "i", value.ToString(CultureInfo.InvariantCulture) }; }
		public static void SetFloat(string key, float value) { prefs[key] = new string[] { "f", value.ToString("R", CultureInfo.InvariantCulture) }; }
		public static void SetString(string key, string value) { prefs[key] = new string[] { "s", value }; }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }

		public static void Save()
		{
			if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(prefs));
		}

		// A value read as another type than it was set answers the default, as in Unity.
		private static string Get(string key, string type)
		{
			string[] v;
			return prefs.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
		}

		internal static void Reset() { filePath = null; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return ""; } }
		// The device's id; "" unless the Host's --device gives another, to stand in for a second device.
		public static string deviceUniqueIdentifier { get; set; } = "";
	}

	/// <summary>
	/// The packages WWW.LoadFromCacheOrDownload downloaded, by URL and version, in memory until
	/// CleanCache (or the world's reset).
	/// </summary>
	public static class Caching
	{
		private static Dictionary<string, byte[]> kept = new Dictionary<string, byte[]>();

		public static long spaceOccupied
		{
			get
			{
				long size = 0;
				lock (kept) foreach (byte[] b in kept.Values) size += b.Length;
				return size;
			}
		}

		public static bool CleanCache() { lock (kept) kept.Clear(); return true; }
		public static bool IsVersionCached(string url, int version) { return Kept(url, version) != null; }

		internal static byte[] Kept(string url, int version)
		{
			byte[] b;
			lock (kept) return kept.TryGetValue(version + " " + url, out b) ? b : null;
		}

		internal static void Keep(string url, int version, byte[] bytes) { lock (kept) kept[version + " " + url] = bytes; }
	}
}

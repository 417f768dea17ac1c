// Stand-in for UnityEngine's engine services: Debug, Time, Screen, Application, Input,
// PlayerPrefs, Resources, SystemInfo, Caching, WWW and WWWForm.
using System;
using System.Collections;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { }
		public static void LogWarning(object message) { }
		public static void LogError(object message) { }
	}

	public static class Time
	{
		public static float time { get; set; }
		public static float deltaTime { get; set; }
		public static float timeScale { get; set; }
		public static float realtimeSinceStartup { get; set; }
		public static float timeSinceLevelLoad { get; set; }
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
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

		public static void OpenURL(string url) { }
		public static void Quit() { }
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
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		public static int touchCount { get { return 0; } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }

		public static Touch GetTouch(int index) { return new Touch(); }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
	}

	public static class PlayerPrefs
	{
		public static bool HasKey(string key) { return false; }
		public static int GetInt(string key) { return 0; }
		public static int GetInt(string key, int defaultValue) { return defaultValue; }
		public static float GetFloat(string key) { return 0f; }
		public static float GetFloat(string key, float defaultValue) { return defaultValue; }
		public static string GetString(string key) { return ""; }
		public static string GetString(string key, string defaultValue) { return defaultValue; }
		public static void SetInt(string key, int value) { }
		public static void SetFloat(string key, float value) { }
		public static void SetString(string key, string value) { }
		public static void DeleteKey(string key) { }
		public static void DeleteAll() { }
		public static void Save() { }
	}

	public static class Resources
	{
		public static Object Load(string path) { return null; }
		public static Object Load(string path, Type systemTypeInstance) { return null; }
		public static T Load<T>(string path) where T : Object { return null; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return ""; } }
		public static string deviceUniqueIdentifier { get { return ""; } }
	}

	public static class Caching
	{
		public static long spaceOccupied { get { return 0; } }

		public static bool CleanCache() { return true; }
		public static bool IsVersionCached(string url, int version) { return false; }
	}

	public sealed class WWWForm
	{
		public void AddField(string fieldName, string value) { }
		public void AddField(string fieldName, int i) { }
		public byte[] data { get { return new byte[0]; } }
		public Hashtable headers { get { return new Hashtable(); } }
	}

	public sealed class WWW : IDisposable
	{
		public WWW(string url) { this.url = url; }
		public WWW(string url, WWWForm form) { this.url = url; }
		public WWW(string url, byte[] postData, Hashtable headers) { this.url = url; }

		public string url { get; private set; }
		public bool isDone { get { return false; } }
		public string error { get { return null; } }
		public byte[] bytes { get { return new byte[0]; } }
		public string text { get { return ""; } }
		public float progress { get { return 0f; } }
		public System.Collections.Generic.Dictionary<string, string> responseHeaders { get { return new System.Collections.Generic.Dictionary<string, string>(); } }
		public AssetBundle assetBundle { get { return null; } }
		public Texture2D texture { get { return null; } }
		public Texture2D textureNonReadable { get { return null; } }

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public void Dispose() { }
	}
}

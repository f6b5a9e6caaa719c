// Stand-in for Unity's services: Time, Debug, Application, Screen, Input, PlayerPrefs, LayerMask, GUI.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	/// <summary>Virtual time: it grows by each frame's deltaTime (times timeScale).</summary>
	public static class Time
	{
		internal static double now;
		static float delta;
		static int frames;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return delta; } }
		public static int frameCount { get { return frames; } }
		public static float timeScale { get; set; } = 1f;
		internal static void Advance(float dt)
		{
			frames++;
			delta = dt * timeScale;
			now += delta;
		}
		internal static void Clear()
		{
			now = 0;
			delta = 0;
			frames = 0;
			timeScale = 1f;
		}
	}

	public enum LogType { Error, Warning, Log, Exception }

	/// <summary>Writes to the console (warnings and errors to stderr).</summary>
	public static class Debug
	{
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }

		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			if (type == LogType.Log)
				Console.WriteLine(text);
			else
				Console.Error.WriteLine((type == LogType.Warning ? "Warning: " : type == LogType.Error ? "Error: " : "Exception: ") + text);
		}
	}

	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>Android by default; settable by the host (not in Unity).</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		/// <summary>Reachable by default; settable by the host to simulate a lost network (not in Unity).</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>Env GK_DATA_PATH, else &lt;temp&gt;/gkgame; created if missing.</summary>
		public static string persistentDataPath {
			get {
				string p = Environment.GetEnvironmentVariable("GK_DATA_PATH");
				if (string.IsNullOrEmpty(p))
					p = Path.Combine(Path.GetTempPath(), "gkgame");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		/// <summary>The stand-in does not end the process.</summary>
		public static void Quit() { }
	}

	public static class Screen
	{
		static int w = 1280, h = 720;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	/// <summary>Touches and mouse as the host set them with EngineHost.SetTouches / SetMouse.</summary>
	public static class Input
	{
		internal static Touch[] m_touches = new Touch[0];
		internal static Vector3 m_mouse;
		public static Touch[] touches { get { return (Touch[])m_touches.Clone(); } }
		public static int touchCount { get { return m_touches.Length; } }
		public static Touch GetTouch(int index) { return m_touches[index]; }
		public static Vector3 mousePosition { get { return m_mouse; } }
	}

	/// <summary>In memory, typed like Unity's: a key read as another type gives the default.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue)
		{
			object v;
			lock (prefs)
				return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}
		static void Set(string key, object value) { lock (prefs) prefs[key] = value; }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void DeleteKey(string key) { lock (prefs) prefs.Remove(key); }
		internal static void Clear() { lock (prefs) prefs.Clear(); }
	}

	/// <summary>A fixed layer table: Unity's built-in layers and the game's "InCityUI" (8).</summary>
	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "InCityUI" };
		public static int NameToLayer(string layerName) { return layerName == null ? -1 : Array.IndexOf(names, layerName); }
	}

	/// <summary>Immediate-mode GUI: colours are kept; nothing is drawn and buttons are never clicked.</summary>
	public class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static bool Button(Rect position, string text) { return false; }
	}
}

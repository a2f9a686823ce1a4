// Stand-in for the Unity engine: Time, Input, Screen, PlayerPrefs, Application and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	// Driven by FrameDriver's fixed step, never the wall clock.
	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void BeginFrame()
		{
			frameCount++;
			unscaledDeltaTime = FrameDriver.kStepSeconds;
			deltaTime = FrameDriver.kStepSeconds * timeScale;
			time += deltaTime;
			realtimeSinceStartup += unscaledDeltaTime;
		}
		internal static void ResetState() { timeScale = 1f; deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f; frameCount = 0; }
	}

	public enum TouchPhase { Began = 0, Ended = 3 }

	public struct Touch
	{
		// Stand-in only: the setter, for the touches tests add (the scripts only read it).
		public TouchPhase phase { get; set; }
	}

	// Keys and touches come only from the stand-in calls.
	public static class Input
	{
		static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> _pendingDown = new HashSet<KeyCode>(), _pendingUp = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => _down.Contains(key);
		public static int touchCount => _touches.Count;
		public static Touch GetTouch(int index) => _touches[index];
		static readonly List<Touch> _touches = new List<Touch>(), _pendingTouches = new List<Touch>();

		// Stand-in only: the key goes down at the next frame (GetKeyDown true during that frame) and stays held.
		public static void PressKey(KeyCode key) => _pendingDown.Add(key);
		// Stand-in only: the key goes up at the next frame (a KeyUp event during that frame).
		public static void ReleaseKey(KeyCode key) => _pendingUp.Add(key);
		// Stand-in only: the touch is seen during the next frame only.
		public static void AddTouch(Touch touch) => _pendingTouches.Add(touch);

		internal static void BeginFrame()
		{
			foreach (KeyCode k in _pendingDown) if (_held.Add(k)) _down.Add(k);
			foreach (KeyCode k in _pendingUp) if (_held.Remove(k)) _up.Add(k);
			_pendingDown.Clear();
			_pendingUp.Clear();
			_touches.AddRange(_pendingTouches);
			_pendingTouches.Clear();
		}
		internal static void EndFrame() { _down.Clear(); _up.Clear(); _touches.Clear(); }

		// This frame's key and mouse-button events, as OnGUI sees them before the repaint.
		internal static List<Event> FrameEvents()
		{
			var list = new List<Event>();
			foreach (KeyCode k in _down) list.Add(KeyEvent(k, EventType.KeyDown, EventType.MouseDown));
			foreach (KeyCode k in _up) list.Add(KeyEvent(k, EventType.KeyUp, EventType.MouseUp));
			list.Add(new Event { type = EventType.Repaint });
			return list;
		}
		static Event KeyEvent(KeyCode k, EventType key, EventType mouse)
		{
			bool isMouse = k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6;
			return new Event { type = isMouse ? mouse : key, keyCode = isMouse ? KeyCode.None : k, button = isMouse ? k - KeyCode.Mouse0 : 0 };
		}
		internal static void ResetState()
		{
			_held.Clear(); _down.Clear(); _up.Clear(); _pendingDown.Clear(); _pendingUp.Clear(); _touches.Clear(); _pendingTouches.Clear();
		}
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
		public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
	}

	public static class Screen
	{
		static readonly Resolution[] _resolutions =
		{
			new Resolution { width = 1024, height = 768, refreshRate = 60 },
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1600, height = 900, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 },
		};

		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static Resolution[] resolutions => (Resolution[])_resolutions.Clone();
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		internal static void ResetState() { width = 1280; height = 720; fullScreen = false; sleepTimeout = SleepTimeout.SystemSetting; }
	}

	public static class SleepTimeout
	{
		public const int SystemSetting = -2;
	}

	// Kept in memory; Save writes them to a file under Application.persistentDataPath, read back at start and at a reset.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> _prefs;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (_prefs != null) return _prefs;
				_prefs = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var p in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)))
					{
						string v = p.Value.Substring(2);
						_prefs[p.Key] = p.Value[0] == 'i' ? int.Parse(v, CultureInfo.InvariantCulture) : p.Value[0] == 'f' ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return _prefs;
			}
		}

		public static void SetInt(string key, int value) => Prefs[key] = value;
		public static void SetFloat(string key, float value) => Prefs[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void DeleteKey(string key) => Prefs.Remove(key);
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			var data = Prefs.ToDictionary(p => p.Key, p => (p.Value is int ? "i:" : p.Value is float ? "f:" : "s:") + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(data));
		}
		internal static void ResetState() => _prefs = null;
	}

	public static class Application
	{
		internal static string _loadedLevelName = "";

		public static string persistentDataPath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				return string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "HexBoardGame") : env;
			}
		}
		public static string loadedLevelName => _loadedLevelName;
		public static bool isLoadingLevel => Engine.PendingLevel != null;

		// At the end of the frame: every root object not kept by DontDestroyOnLoad is destroyed, then the scene's builder runs.
		public static void LoadLevel(string name) => Engine.QueueLevel(name);
		// At the end of the frame the scene's builder runs, over the current scene.
		public static void LoadLevelAdditive(string name) => Engine.QueueAdditive(name);

		internal static void ResetState() => _loadedLevelName = "";
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message ?? "Null");
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + (message ?? "Null"));
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + (message ?? "Null"));
		public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
	}
}

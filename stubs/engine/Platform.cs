// Stand-in of the engine's platform services (UnityEngine): Time, Input, Screen, Application,
// PlayerPrefs (a file under persistentDataPath, kept across restarts), Resources and Debug.
// Input and Screen hold the state that the host sets per frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Always one thirtieth of a second, whatever time passed; in Unity deltaTime is the
		/// measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 30f; } }
		public static float time { get; internal set; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		static readonly List<Vector2> fingers = new List<Vector2>();
		static bool held, wasHeld;
		static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysNow = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return fingers.Count; } }

		public static Touch GetTouch(int index) { return new Touch { position = fingers[index] }; }

		/// <summary>
		/// Only button 0 is ever reported; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetKeyDown(KeyCode key) { return keysNow.Contains(key); }

		// Host: the fingers on the screen from the next frame on (none: released); the first is the pointer.
		public static void SetPointer(params Vector2[] positions)
		{
			fingers.Clear();
			fingers.AddRange(positions);
			if (positions.Length > 0) mousePosition = positions[0];
		}

		// Host: a key pressed down in the next frame.
		public static void PressKey(KeyCode key) { keysNext.Add(key); }

		internal static void BeginFrame()
		{
			wasHeld = held;
			held = fingers.Count > 0;
			keysNow.Clear();
			keysNow.UnionWith(keysNext);
			keysNext.Clear();
		}

		internal static void Reset()
		{
			fingers.Clear(); held = wasHeld = false; keysNext.Clear(); keysNow.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// Settable, with a fixed 480 by 854 default; in Unity width and height are read-only and
		/// give the real screen size.
		/// </summary>
		public static int width { get; set; } = 480;
		public static int height { get; set; } = 854;
		public static int sleepTimeout { get; set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static string persistentDataPath { get; set; } = ".";
		// What Quit and OpenURL asked for: recorded, not acted on.
		public static bool quitRequested { get; internal set; }
		public static string openedURL { get; private set; }

		public static void LoadLevel(string name) { Engine.RequestLevel(name); }

		public static AsyncOperation LoadLevelAsync(string name) { Engine.RequestLevel(name); return new AsyncOperation(); }

		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }

		public static void OpenURL(string url) { openedURL = url; Debug.Log("Application.OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Reload() { values = null; }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
					values = System.IO.File.Exists(File)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
						: new Dictionary<string, JsonElement>();
				return values;
			}
		}

		/// <summary>
		/// Rewrites the whole file on every set; Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
		}

		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetInt(string key, int value) { Set(key, value); }

		public static string GetString(string key) { return GetString(key, string.Empty); }

		public static string GetString(string key, string defaultValue)
		{
			JsonElement e;
			return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			JsonElement e;
			return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
		}
	}

	public static class Resources
	{
		// Host: the folder that holds the Resources assets (images as <name>.png or .jpg).
		public static string folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>
		/// Finds only .png and .jpg files, returned as textures; Unity loads assets of any type.
		/// </summary>
		public static Object Load(string path)
		{
			foreach (string ext in new[] { ".png", ".jpg" })
			{
				string file = Path.Combine(folder, path + ext);
				if (System.IO.File.Exists(file))
				{
					Texture2D t = new Texture2D(2, 2);
					t.LoadImage(System.IO.File.ReadAllBytes(file));
					t.name = path;
					return t;
				}
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class Debug
	{
		public static event Action<string> logged;

		public static void Log(object message)
		{
			string text = message == null ? "Null" : message.ToString();
			if (logged != null) logged(text);
			else Console.WriteLine(text);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}

// Stand-in for Unity 4's static services: Input, Time, Screen, Application, PlayerPrefs (kept in
// memory; the host can read them from a file and write them back), Resources (files under
// Resources/ beside the build output), Debug, TouchScreenKeyboard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		internal static Vector3 s_MousePosition;
		internal static bool s_Held;
		static bool s_WasHeld;
		static bool s_Down;
		static bool s_Up;
		internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return s_MousePosition; } }

		/// <summary>
		/// Only button 0 is tracked, so any other button reads false here even when Unity would
		/// report it.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
		public static bool GetMouseButton(int button) { return button == 0 && s_Held; }
		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }

		internal static void BeginFrame()
		{
			s_Down = s_Held && !s_WasHeld;
			s_Up = !s_Held && s_WasHeld;
			s_WasHeld = s_Held;
		}

		internal static void Reset()
		{
			s_Held = s_WasHeld = s_Down = s_Up = false;
			s_Keys.Clear();
		}
	}

	public static class Time
	{
		internal static double s_Time;

		public static float deltaTime = 1f / 60f;
		public static float time { get { return (float)s_Time; } }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Application
	{
		public static int targetFrameRate;

		// As in Unity, the level is loaded at the end of the frame.
		public static void LoadLevel(int index)
		{
			World.PendingLevel = index;
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> s_Values = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public static int GetInt(string key, int defaultValue = 0)
		{
			return s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return s_Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static void SetFloat(string key, float value) { s_Values[key] = value; }
		public static void SetString(string key, string value) { s_Values[key] = value ?? ""; }
		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void DeleteAll() { s_Values.Clear(); }

		// One pref a line: its type, its key and its value, the last two escaped as in a URI.
		internal static void Read(string path)
		{
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				string value = Uri.UnescapeDataString(parts[2]);
				s_Values[Uri.UnescapeDataString(parts[1])] = parts[0] == "int" ? int.Parse(value, CultureInfo.InvariantCulture)
					: parts[0] == "float" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
			}
		}

		internal static void Write(string path)
		{
			StringBuilder file = new StringBuilder();
			foreach (KeyValuePair<string, object> pref in s_Values)
				file.Append(pref.Value is int ? "int" : pref.Value is float ? "float" : "string").Append('\t')
					.Append(Uri.EscapeDataString(pref.Key)).Append('\t')
					.Append(Uri.EscapeDataString(Convert.ToString(pref.Value, CultureInfo.InvariantCulture))).Append('\n');
			File.WriteAllText(path, file.ToString());
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		// The file whose path without its last extension is `path`: .png a Texture2D, .txt a TextAsset, .wav an AudioClip.
		public static Object Load(string path)
		{
			if (s_Cache.TryGetValue(path, out Object cached))
				return cached;
			string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
			string file = null;
			if (Directory.Exists(dir))
			{
				foreach (string f in Directory.GetFiles(dir))
				{
					if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
						file = f;
				}
			}
			if (file == null)
				return null;
			Object asset;
			string name = Path.GetFileName(path);
			switch (Path.GetExtension(file))
			{
				case ".png":
					byte[] png = File.ReadAllBytes(file);
					// Only the size is read, from the big-endian width and height that a PNG
					// stores at byte offsets 16 and 20; no pixels are loaded, unlike Unity's
					// texture loading.
					asset = new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
					break;
				case ".txt":
					asset = new TextAsset { text = File.ReadAllText(file, Encoding.UTF8) };
					break;
				case ".wav":
					asset = new AudioClip();
					break;
				default:
					return null;
			}
			asset.name = name;
			s_Cache[path] = asset;
			return asset;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		public static void UnloadAsset(Object asset)
		{
			foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(s_Cache))
			{
				if (ReferenceEquals(pair.Value, asset))
					s_Cache.Remove(pair.Key);
			}
		}

		static int BigEndian(byte[] bytes, int at)
		{
			return bytes.Length < at + 4 ? 0 : bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
		}
	}

	public static class Debug
	{
		/// <summary>
		/// By default log messages are dropped; Unity's Debug.Log writes them to the console and
		/// the log file.
		/// </summary>
		public static Action<string> log = message => { };

		public static void Log(object message)
		{
			log(message == null ? "Null" : message.ToString());
		}
	}

	public enum TouchScreenKeyboardType
	{
		Default,
		NamePhonePad = 6
	}

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard s_Open;

		public string text;
		public bool active;
		public bool done;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			s_Open = new TouchScreenKeyboard { text = text, active = true };
			return s_Open;
		}
	}
}

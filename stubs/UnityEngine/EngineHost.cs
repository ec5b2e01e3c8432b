// Not a Unity class: the host's side of the engine stand-in, for the player and the tests.
// Registers and loads scenes, steps frames, sets the mouse and keys, types into the open
// on-screen keyboard, resets the whole world, and reads and writes the PlayerPrefs to a file.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static IList<Exception> Errors { get { return World.Errors; } }

		public static IEnumerable<GameObject> Objects { get { return World.Objects.ToArray(); } }

		public static IDictionary<string, object> Prefs { get { return PlayerPrefs.s_Values; } }

		public static TouchScreenKeyboard Keyboard { get { return TouchScreenKeyboard.s_Open; } }

		public static void RegisterScene(int index, Action build)
		{
			World.Scenes[index] = build;
		}

		public static void LoadScene(int index)
		{
			World.LoadScene(index);
		}

		public static void Step(float deltaTime)
		{
			World.Step(deltaTime);
		}

		public static void SetMouse(Vector3 screenPosition, bool held)
		{
			Input.s_MousePosition = screenPosition;
			Input.s_Held = held;
		}

		public static void SetKey(KeyCode key, bool held)
		{
			if (held)
				Input.s_Keys.Add(key);
			else
				Input.s_Keys.Remove(key);
		}

		public static void Quit()
		{
			World.SendToAll("OnApplicationQuit");
		}

		public static void ReadPrefs(string path)
		{
			PlayerPrefs.Read(path);
		}

		public static void WritePrefs(string path)
		{
			PlayerPrefs.Write(path);
		}

		public static void Reset(int seed)
		{
			World.Reset();
			Random.seed = seed;
		}
	}
}

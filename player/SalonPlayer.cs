/*
 * Start resets the engine, reads the saved prefs, loads scene 0 through MainScene.Build and steps
 * frames until the loading object is gone. Each command then finds its target by name and works
 * out a screen point a ray would reach. It drives the engine's mouse, keyboard or keys over a few
 * frames, then waits. Screen and Texts report the active roots and readable texts, and Quit stops
 * the engine and writes the prefs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

// Does the part of Unity's player: builds the main scene, runs frames of 1/60 s and turns
// commands into taps, drags, typing and keys; prints what is on screen.
public static class SalonPlayer
{
	public const float FrameTime = 1f / 60f;

	// prefsFile: where the PlayerPrefs are kept between runs; null keeps them in memory only.
	public static void Start(int seed, string prefsFile = null)
	{
		// Prefs are read before the scene loads, so they are present from the first frame.
		EngineHost.Reset(seed);
		if (prefsFile != null)
			EngineHost.ReadPrefs(prefsFile);
		EngineHost.RegisterScene(0, MainScene.Build);
		EngineHost.LoadScene(0);
		// GameObject.Find sees only active objects, so this loop runs until LoadingObj is removed
		// or hidden.
		while (GameObject.Find("LoadingObj") != null)
			Frames(1);
		Wait(1f);
	}

	// The game also reads the clock (order timers): the player paces its frames to it.
	public static bool RealTime;

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			EngineHost.Step(FrameTime);
			// In real time each frame sleeps (int)(1000/60) = 16 ms.
			if (RealTime)
				System.Threading.Thread.Sleep((int)(FrameTime * 1000));
		}
	}

	public static void Wait(float seconds)
	{
		// Waits are rounded to whole frames: 1 s is 60 frames and 0.5 s is 30.
		Frames((int)Math.Round(seconds / FrameTime));
	}

	// The nearest active object of that name (and tag): GUI textures lie in front of everything.
	public static GameObject Find(string name, string tag = null)
	{
		GameObject found = null;
		foreach (GameObject go in EngineHost.Objects)
		{
			if (go.name != name || !go.activeInHierarchy || (tag != null && go.tag != tag))
				continue;
			// The lowest z wins, since that is nearest the camera at z -50; on a tie the first in
			// EngineHost.Objects stays.
			if (found == null || Depth(go) < Depth(found))
				found = go;
		}
		return found;
	}

	static float Depth(GameObject go)
	{
		return go.guiTexture != null ? float.NegativeInfinity : go.transform.position.z;
	}

	static Camera CameraFor(GameObject go)
	{
		Camera seeing = null;
		foreach (Camera camera in Camera.allCameras)
		{
			// Of the cameras whose mask holds the object's layer, the deepest wins: a layer 9
			// button maps to the language camera and a layer 8 one to the main camera.
			if ((camera.cullingMask & 1 << go.layer) != 0 && (seeing == null || camera.depth > seeing.depth))
				seeing = camera;
		}
		return seeing;
	}

	// Where the object can be seen on the screen: its centre, or the point of it nearest the centre
	// that nothing else covers; null when it is off screen.
	public static Vector3? ScreenPoint(GameObject go)
	{
		if (go.guiTexture != null)
		{
			Rect rect = go.guiTexture.GetScreenRect();
			return new Vector3(rect.x + rect.width / 2, rect.y + rect.height / 2, 0f);
		}
		Camera camera = CameraFor(go);
		if (camera == null)
			return null;
		Rect view = camera.rect;
		// The viewport rect in pixels: the language camera's (0.15, 0.1, 0.7, 0.75) on an 800 by
		// 600 screen gives x 120, y 60, 560 by 450.
		Rect screen = new Rect(view.x * UnityEngine.Screen.width, view.y * UnityEngine.Screen.height, view.width * UnityEngine.Screen.width, view.height * UnityEngine.Screen.height);
		Vector3 centre = camera.WorldToScreenPoint(go.transform.position);
		if (go.collider == null)
			return screen.Contains(centre) ? centre : (Vector3?)null;
		Vector3 size = go.transform.lossyScale;
		// Sample points lie on square rings from the centre out, in steps of a ninth of the scale,
		// up to 4/9, inside the quad's half-size of 0.5. The first point whose ray hits this
		// object before any other collider is uncovered, and it is returned.
		for (int ring = 0; ring <= 4; ring++)
		{
			for (int i = -ring; i <= ring; i++)
			{
				for (int j = -ring; j <= ring; j++)
				{
					if (Math.Max(Math.Abs(i), Math.Abs(j)) != ring)
						continue;
					Vector3 world = go.transform.position + new Vector3(size.x * i / 9f, size.y * j / 9f, 0f);
					Vector3 point = camera.WorldToScreenPoint(world);
					if (screen.Contains(point) && Physics.Raycast(camera.ScreenPointToRay(point), out RaycastHit hit, Mathf.Infinity, camera.cullingMask) && hit.collider.gameObject == go)
						return point;
				}
			}
		}
		// If every sample is covered, the centre is still used when it lies inside the view.
		return screen.Contains(centre) ? centre : (Vector3?)null;
	}

	static Vector3? Target(string name, string tag, out string problem)
	{
		GameObject go = Find(name, tag);
		Vector3? point = go == null ? null : ScreenPoint(go);
		problem = go == null ? "no " + name + " on screen" : point == null ? name + " is off screen" : null;
		return point;
	}

	public static string Tap(string name, string tag = null)
	{
		Vector3? point = Target(name, tag, out string problem);
		if (point == null)
			return problem;
		EngineHost.SetMouse(point.Value, true);
		Frames(2);
		EngineHost.SetMouse(point.Value, false);
		Wait(1f);
		return null;
	}

	// Press on the object, move the mouse dy world units up (negative: down), release.
	public static string Drag(string name, string tag, float dy)
	{
		Vector3? point = Target(name, tag, out string problem);
		if (point == null)
			return problem;
		Camera camera = CameraFor(Find(name, tag)) ?? Camera.main;
		// World units become pixels because the view spans 2·orthographicSize units over
		// rect.height of the screen. For example, the language camera (size 4, height 0.75) on a
		// 600 high screen turns dy 1 into 56.25 pixels.
		float pixels = dy * camera.rect.height * UnityEngine.Screen.height / (2f * camera.orthographicSize);
		EngineHost.SetMouse(point.Value, true);
		Frames(1);
		// Twenty steps of one frame each are taken with the button held, then the mouse is
		// released at the end point.
		for (int i = 1; i <= 20; i++)
		{
			EngineHost.SetMouse(point.Value + new Vector3(0f, pixels * i / 20f, 0f), true);
			Frames(1);
		}
		EngineHost.SetMouse(point.Value + new Vector3(0f, pixels, 0f), false);
		Wait(0.5f);
		return null;
	}

	public static string Type(string text)
	{
		TouchScreenKeyboard keyboard = EngineHost.Keyboard;
		if (keyboard == null || !keyboard.active)
			return "no keyboard is open";
		// The text stays set for one frame before the keyboard closes and is marked done.
		keyboard.text = text;
		Frames(1);
		keyboard.active = false;
		keyboard.done = true;
		Wait(0.5f);
		return null;
	}

	public static void Key(KeyCode key)
	{
		EngineHost.SetKey(key, true);
		Frames(1);
		EngineHost.SetKey(key, false);
		Wait(1f);
	}

	static bool Visible(GameObject go)
	{
		if (!go.activeInHierarchy)
			return false;
		GUIText gui = go.GetComponent<GUIText>();
		if (gui != null)
			return gui.enabled && gui.text != "";
		TextMesh mesh = go.GetComponent<TextMesh>();
		// A TextMesh counts only with text, an enabled renderer and a screen point; objects with
		// neither text component never count.
		return mesh != null && mesh.text != "" && go.renderer.enabled && ScreenPoint(go) != null;
	}

	public static List<string> Texts()
	{
		List<string> texts = new List<string>();
		foreach (GameObject go in EngineHost.Objects)
		{
			if (Visible(go))
			{
				string text = go.guiText != null ? go.guiText.text : go.GetComponent<TextMesh>().text;
				texts.Add(go.name + ": " + text.Replace("\n", " / "));
			}
		}
		return texts;
	}

	public static string Screen()
	{
		List<string> roots = new List<string>();
		foreach (GameObject go in EngineHost.Objects)
		{
			if (go.transform.parent == null && go.activeInHierarchy)
				roots.Add(go.name);
		}
		// The first line lists the active root objects, and each visible text follows, indented
		// three spaces.
		StringBuilder screen = new StringBuilder("== " + string.Join(", ", roots) + "\n");
		foreach (string text in Texts())
			screen.Append("   ").Append(text).Append('\n');
		return screen.ToString();
	}

	public static string Prefs()
	{
		StringBuilder prefs = new StringBuilder();
		foreach (KeyValuePair<string, object> pref in EngineHost.Prefs)
			prefs.Append(pref.Key).Append(" = ").Append(Convert.ToString(pref.Value, CultureInfo.InvariantCulture)).Append('\n');
		return prefs.ToString();
	}

	public static void Quit(string prefsFile = null)
	{
		EngineHost.Quit();
		if (prefsFile != null)
			EngineHost.WritePrefs(prefsFile);
	}
}

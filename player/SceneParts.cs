using UnityEngine;

// Small builders for the main scene: plain objects, quads, texts, GUI elements and prefabs.
public static partial class MainScene
{
	static GameObject s_Prefabs;

	static GameObject Make(string name, GameObject parent, float x, float y, float z, float sx = 1f, float sy = 1f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(sx, sy, 1f);
		return go;
	}

	// A textured quad; with a tag it gets a collider to be tapped.
	static GameObject Quad(string name, GameObject parent, float x, float y, float z, float sx, float sy, string tag = null, int layer = 0)
	{
		GameObject go = Make(name, parent, x, y, z, sx, sy);
		go.AddComponent<MeshRenderer>();
		go.layer = layer;
		if (tag != null)
		{
			go.tag = tag;
			go.AddComponent<BoxCollider>();
		}
		return go;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, float z, float sx, float sy, string tag = "Untagged", int layer = 0)
	{
		return Quad(name, parent, x, y, z, sx, sy, tag, layer);
	}

	static TextMesh Text(string name, GameObject parent, float x, float y, float z, string text = "", int layer = 0)
	{
		GameObject go = Make(name, parent, x, y, z);
		go.layer = layer;
		go.AddComponent<MeshRenderer>();
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	// Prefabs sit under one inactive holder: they get no messages until instantiated.
	static GameObject Prefab(string name, float x = 0f, float y = 0f, float z = 0f)
	{
		return Make(name, s_Prefabs, x, y, z);
	}

	static Texture2D Tex(string name)
	{
		Texture2D tex = new Texture2D(64, 64);
		tex.name = name;
		return tex;
	}

	static GameObject GuiTexture(string name, GameObject parent, float x, float y, float sx, float sy, bool item = false)
	{
		GameObject go = Make(name, parent, x, y, 0f, sx, sy);
		go.AddComponent<GUITexture>();
		if (item)
			go.AddComponent<GUIItem>();
		return go;
	}

	static GUIText GuiText(string name, GameObject parent, float x, float y)
	{
		return Make(name, parent, x, y, 0f).AddComponent<GUIText>();
	}

	// The popups' common parts: a transparent background that closes them and a close button.
	static GameObject Popup(string name, string closeTag = "PopUpItem")
	{
		GameObject popup = Prefab(name, 0f, 0f, -5f);
		Button("TransparentBg", popup, 0f, 0f, 0.5f, 13.4f, 10f, closeTag, 8);
		Button("CloseBtn", popup, 4.5f, 3.5f, -0.2f, 0.8f, 0.8f, closeTag, 8);
		Quad("PopUpBase", popup, 0f, 0f, 0.1f, 10f, 8f);
		return popup;
	}
}

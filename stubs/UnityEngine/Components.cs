// Stand-in for Unity 4's built-in components and assets: renderers, materials, textures,
// TextMesh, GUIText/GUITexture, colliders and Physics.Raycast, the orthographic Camera, audio.
// Nothing is drawn or heard: they keep the state the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
	}

	public class Font : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_Material = new Material();
		[NonSerialized] bool m_Instanced;

		// Unity hands each renderer its own copy of a shared material the first time it is asked for.
		public Material material
		{
			get
			{
				if (!m_Instanced)
				{
					m_Material = new Material(m_Material);
					m_Instanced = true;
				}
				return m_Material;
			}
			set
			{
				m_Material = value;
				m_Instanced = false;
			}
		}

		public Material sharedMaterial
		{
			get { return m_Material; }
			set { material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Color color;
		public FontStyle fontStyle;
		public bool richText = true;
		public float offsetZ;
		public float characterSize = 1f;
		public float tabSize = 4f;
		public float lineSpacing = 1f;
	}

	public class GUIElement : Behaviour
	{
	}

	public class GUIText : GUIElement
	{
		public string text = "";
	}

	public class GUITexture : GUIElement
	{
		public Color color = Color.gray;
		public Texture texture;
		public Rect pixelInset;

		// Unity 4: the screen rect is position x screen size, plus scale x screen size centred on it, plus pixelInset.
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			Vector3 s = transform.lossyScale;
			float w = s.x * Screen.width;
			float h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y,
				w + pixelInset.width, h + pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition)
		{
			return GetScreenRect().Contains(screenPosition);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	// The box of a collider: centred on transform.position, the size of transform.lossyScale.
	public class BoxCollider : Collider
	{
	}

	public static class LayerMask
	{
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		/// <summary>
		/// Only these built-in names are known, so a layer defined in a project's settings gives -1
		/// here, where Unity gives its index.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(s_Names, layerName);
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = float.PositiveInfinity;
			foreach (GameObject go in World.Objects)
			{
				// Only box colliders can be hit, and they are treated as boxes aligned with the
				// world axes whatever their rotation; Unity also hits other collider types and
				// rotated boxes.
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box is null || !box.enabled || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
					continue;
				float t = Entry(ray, go.transform.position, go.transform.lossyScale);
				if (t >= 0 && t <= distance && t < nearest)
				{
					nearest = t;
					hitInfo.collider = box;
					hitInfo.point = ray.GetPoint(t);
				}
			}
			return !(hitInfo.collider is null);
		}

		// Slab test of the ray against an axis-aligned box; the distance to where it enters, or -1.
		static float Entry(Ray ray, Vector3 centre, Vector3 size)
		{
			// Because tMin starts at 0, a ray whose origin lies inside a box hits that box at
			// distance 0; Unity's Raycast does not detect colliders that contain the ray's origin.
			float tMin = 0f, tMax = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] c = { centre.x, centre.y, centre.z };
			float[] h = { Math.Abs(size.x) / 2, Math.Abs(size.y) / 2, Math.Abs(size.z) / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] < c[i] - h[i] || o[i] > c[i] + h[i])
						return -1;
					continue;
				}
				float t1 = (c[i] - h[i] - o[i]) / d[i];
				float t2 = (c[i] + h[i] - o[i]) / d[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			return tMin <= tMax ? tMin : -1;
		}
	}

	// An orthographic camera looking along +z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public int cullingMask = -1;
		public float depth;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in World.Objects)
				{
					Camera cam = go.GetComponent<Camera>();
					if (!(cam is null) && cam.enabled && go.activeInHierarchy && go.tag == "MainCamera")
						return cam;
				}
				return null;
			}
		}

		public float aspect
		{
			get { return rect.width * Screen.width / (rect.height * Screen.height); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float vx = (position.x - rect.x * Screen.width) / (rect.width * Screen.width);
			float vy = (position.y - rect.y * Screen.height) / (rect.height * Screen.height);
			Vector3 c = transform.position;
			float h = orthographicSize * 2f;
			return new Vector3(c.x + (vx - 0.5f) * h * aspect, c.y + (vy - 0.5f) * h, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float h = orthographicSize * 2f;
			float vx = (position.x - c.x) / (h * aspect) + 0.5f;
			float vy = (position.y - c.y) / h + 0.5f;
			return new Vector3((rect.x + vx * rect.width) * Screen.width, (rect.y + vy * rect.height) * Screen.height, position.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.forward);
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> cameras = new List<Camera>();
				foreach (GameObject go in World.Objects)
				{
					Camera cam = go.GetComponent<Camera>();
					if (!(cam is null) && cam.enabled && go.activeInHierarchy)
						cameras.Add(cam);
				}
				return cameras.ToArray();
			}
		}
	}

	public class AudioClip : Object
	{
	}

	// Nothing is heard: prints what it plays and keeps isPlaying from Play until Stop.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		[NonSerialized] public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("sound: " + (clip == null ? "none" : clip.name));
		}

		public void Stop()
		{
			if (isPlaying && clip != null)
				Console.WriteLine("sound: " + clip.name + " stops");
			isPlaying = false;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}
}

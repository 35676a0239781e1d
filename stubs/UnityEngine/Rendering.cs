// Stand-in for the Unity engine: cameras, the screen, renderers, sprites, text, meshes and sound. Nothing is drawn or heard.
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Orthographic: the screen's height spans twice orthographicSize, centred on the camera, and
	/// screen y grows upward.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get { return Engine.Live().Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		private float unitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width * 0.5f) * unitsPerPixel, c.y + (p.y - Screen.height * 0.5f) * unitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unitsPerPixel + Screen.width * 0.5f, (p.y - c.y) / unitsPerPixel + Screen.height * 0.5f, p.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p) {
			return new Ray(ScreenToWorldPoint(p), new Vector3(0, 0, 1));
		}
	}

	public static class Screen {
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		private Material _material;

		/// <summary>
		/// Each renderer owns its material, so dimming one object leaves its copies alone.
		/// </summary>
		public Material material {
			get { return _material ?? (_material = new Material()); }
		}
		public virtual Bounds bounds {
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		internal override Component Copy() {
			Renderer copy = (Renderer)base.Copy();
			copy._material = new Material { color = material.color };
			return copy;
		}
	}

	public class MeshRenderer : Renderer {
	}

	/// <summary>
	/// Bounds are the sprite's rect at 100 pixels a unit, times the scale, placed by its pivot.
	/// </summary>
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds {
			get {
				if (sprite == null) return base.bounds;
				Vector3 s = transform.lossyScale;
				Vector3 size = new Vector3(System.Math.Abs(sprite.rect.width / 100 * s.x), System.Math.Abs(sprite.rect.height / 100 * s.y), 0);
				Vector3 p = transform.position;
				return new Bounds(new Vector3(p.x + (0.5f - sprite.pivot.x) * size.x, p.y + (0.5f - sprite.pivot.y) * size.y, p.z), size);
			}
		}
	}

	public class Texture2D : Object {
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object {
		public Rect rect;
		public Texture2D texture;
		/// <summary>
		/// Relative to the rect, 0..1 inside it.
		/// </summary>
		internal Vector2 pivot = new Vector2(0.5f, 0.5f);

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, rect = rect, pivot = pivot };
		}
	}

	public class TextMesh : Component {
		public string text;
		public float characterSize = 1;
		public Color color = Color.white;
	}

	public class Mesh : Object {
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class GUI {
		public static void DrawTexture(Rect position, Texture2D image) {
		}
	}
}

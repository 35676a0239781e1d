// Stand-in for the Unity engine: 2D colliders, rays and the ray cast that finds the collider under a point.
using System.Linq;

namespace UnityEngine {
	public class Collider2D : Behaviour {
		public bool isTrigger;
		internal virtual Vector2 extents { get { return Vector2.zero; } }

		internal bool Contains(Vector2 p) {
			Vector3 c = transform.position;
			return System.Math.Abs(p.x - c.x) <= extents.x && System.Math.Abs(p.y - c.y) <= extents.y;
		}
		internal bool Overlaps(Collider2D other) {
			Vector3 a = transform.position, b = other.transform.position;
			return System.Math.Abs(a.x - b.x) < extents.x + other.extents.x && System.Math.Abs(a.y - b.y) < extents.y + other.extents.y;
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 extents {
			get { Vector3 s = transform.lossyScale; return new Vector2(System.Math.Abs(size.x * s.x) / 2, System.Math.Abs(size.y * s.y) / 2); }
		}
		/// <summary>
		/// Added to an object with a sprite, it takes the sprite's size.
		/// </summary>
		internal override void OnAdded() {
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			if (sr != null && sr.sprite != null) size = new Vector2(sr.sprite.rect.width / 100, sr.sprite.rect.height / 100);
		}
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;

		internal override Vector2 extents {
			get { Vector3 s = transform.lossyScale; float r = radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y)); return new Vector2(r, r); }
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		/// <summary>
		/// The enabled collider of a live object under the origin, the one nearest the camera
		/// (then the newest) where several are.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			RaycastHit2D hit = new RaycastHit2D();
			hit.collider = Engine.Colliders().Reverse().Where(c => c.Contains(origin))
				.OrderBy(c => c.transform.position.z).FirstOrDefault();
			return hit;
		}
	}
}

// Stand-in for the Unity engine: objects, game objects, components, behaviours and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		private string _name;

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// As in the engine, a destroyed object compares equal to null.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return (object)this == other; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) {
			return Engine.Instantiate(original, null);
		}
		/// <summary>
		/// The rotation argument is ignored in this stub, while Unity gives the copy that rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Instantiate(original, position);
		}
		public static void Destroy(Object obj, float seconds = 0) {
			Engine.Destroy(obj, seconds);
		}
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.root.kept = true;
		}
		public static T[] FindObjectsOfType<T>() where T : Component {
			return Engine.Live().SelectMany(go => go.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool selfActive = true, kept, prefab;
		public string tag;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		internal GameObject root {
			get { return transform.parent == null ? this : transform.parent.gameObject.root; }
		}
		/// <summary>
		/// Active with all its parents, alive, and part of a scene rather than a prefab.
		/// </summary>
		internal bool live {
			get { return !destroyed && selfActive && (transform.parent == null ? !prefab : transform.parent.gameObject.live); }
		}

		public bool active {
			get { return live; }
			set { SetActive(value); }
		}
		public void SetActive(bool value) {
			selfActive = value;
			if (value) Engine.Awaken(this);
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}
		public T GetComponentInChildren<T>() where T : Component {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}
		/// <summary>
		/// This stub includes components on inactive children, unlike Unity, whose default leaves
		/// out those on inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component {
			return tree.SelectMany(go => go.components.OfType<T>()).ToArray();
		}
		internal IEnumerable<GameObject> tree {
			get { return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.tree)); }
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			component.OnAdded();
			if (!Engine.building) Engine.Awaken(this);
			return component;
		}

		/// <summary>
		/// Finds an active, live object by name, the oldest first.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.Live().FirstOrDefault(go => go.name == name);
		}
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }

		internal virtual void OnAdded() {
		}
		/// <summary>
		/// A copy for Instantiate; parts that each copy owns are copied too.
		/// </summary>
		internal virtual Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}
		public void Invoke(string methodName, float seconds) {
			Engine.Invoke(this, methodName, seconds);
		}
	}

	/// <summary>
	/// Children follow their parent: a position is kept relative to the parent and its scale.
	/// </summary>
	public class Transform : Component {
		private Transform _parent;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		internal Vector3 lossyScale {
			get {
				Vector3 s = _parent == null ? new Vector3(1, 1, 1) : _parent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		/// <summary>
		/// This stub places a child by its parent's position and scale only and ignores the
		/// parent's rotation, which Unity also applies.
		/// </summary>
		public Vector3 position {
			get {
				if (_parent == null) return localPosition;
				Vector3 s = _parent.lossyScale;
				return _parent.position + new Vector3(s.x * localPosition.x, s.y * localPosition.y, s.z * localPosition.z);
			}
			set {
				if (_parent == null) {
					localPosition = value;
					return;
				}
				Vector3 s = _parent.lossyScale, d = value - _parent.position;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}

		/// <summary>
		/// Setting a parent keeps the world position.
		/// </summary>
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 world = position;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}
}

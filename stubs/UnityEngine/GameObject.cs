// Stand-in for Unity's GameObject (components, activation, tag and layer, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		/// A root made by Host.CreatePrefab: it and its children are outside the scene.
		internal bool isAsset;
		/// Set on a root by DontDestroyOnLoad.
		internal bool keepOnLoad;
		readonly Transform ownTransform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			Host.objects.Add(this);
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
		}

		public Transform transform { get { return ownTransform; } }
		/// Itself.
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";

		internal bool isAssetPart { get { return ownTransform.root.gameObject.isAsset; } }

		public bool activeSelf { get { return activeSelfField; } }

		public bool activeInHierarchy {
			get { return activeSelfField && (ReferenceEquals(ownTransform.parent, null) || ownTransform.parent.gameObject.activeInHierarchy); }
		}

		/// The old API: this object's own state; setting it is SetActive.
		public bool active {
			get { return activeSelfField; }
			set { if (activeSelfField == value) return; activeSelfField = value; Host.Refresh(this); }
		}

		/// Sets the state of this object and of all its children.
		public void SetActiveRecursively(bool state) {
			foreach (GameObject go in Host.Subtree(this)) go.activeSelfField = state;
			Host.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// Awake and OnEnable run at once (after the whole copy or scene when building one).
		public Component AddComponent(Type componentType) {
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.owner = this;
			components.Add(c);
			Host.Touch(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T found) return found;
			return default(T);
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		/// Depth first, this object included; only active objects.
		public T GetComponentInChildren<T>() {
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> found = new List<T>();
			foreach (GameObject go in Host.Subtree(this)) {
				if (!includeInactive && !go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is T t) found.Add(t);
			}
			return found.ToArray();
		}

		/// Calls the method of that name (0 or 1 parameter) on every MonoBehaviour of this object.
		public void SendMessage(string methodName) { Host.Send(this, methodName, false, null); }

		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, true, value); }

		/// The first active scene object of that name, or null.
		public static GameObject Find(string name) {
			foreach (GameObject go in Host.objects)
				if (!go.destroyed && !go.isAssetPart && go.activeInHierarchy && go.name == name) return go;
			return null;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}
}

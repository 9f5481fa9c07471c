// Stand-in for Unity's Component (a part of a GameObject, with the old shortcuts).
namespace UnityEngine {
	public class Component : Object {
		internal GameObject owner;

		/// <summary>
		/// After the component is destroyed, this still returns its GameObject, where Unity throws
		/// MissingReferenceException.
		/// </summary>
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		/// The GameObject's name.
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(System.Type type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public Camera camera { get { return owner.camera; } }
		public AudioSource audio { get { return owner.audio; } }
		public Renderer renderer { get { return owner.renderer; } }
	}
}

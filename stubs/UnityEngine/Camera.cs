// Stand-in for Unity's Camera (only its settings: nothing is drawn).
namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize { get; set; } = 5;
		public bool orthographic { get; set; }
		/// The layers it shows, one bit a layer; -1 shows all.
		public int cullingMask { get; set; } = -1;

		/// The first enabled camera in the scene tagged "MainCamera", or null.
		public static Camera main {
			get {
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera))) {
					Camera c = o as Camera;
					if (c != null && c.enabled && c.gameObject.tag == "MainCamera") return c;
				}
				return null;
			}
		}
	}
}

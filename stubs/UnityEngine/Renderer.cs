// Stand-in for Unity's Renderer, MeshRenderer and Material (what is drawn and with which colour).
namespace UnityEngine {
	public class Renderer : Component {
		Material shared;
		bool ownsMaterial;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial { get { return shared; } set { shared = value; ownsMaterial = false; } }

		/// This renderer's own material: a copy of the shared one is made on first use.
		public Material material {
			get {
				if (!ownsMaterial) {
					shared = shared != null ? new Material(shared) : new Material();
					ownsMaterial = true;
				}
				return shared;
			}
			set { shared = value; ownsMaterial = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object {
		public Color color { get; set; } = Color.white;
		public Vector2 mainTextureOffset { get; set; }

		public Material() { }

		/// A copy of source's name, colour and texture offset.
		public Material(Material source) {
			name = source.name;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
		}
	}
}

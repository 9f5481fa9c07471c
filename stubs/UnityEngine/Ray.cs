// Stand-in for Unity's Ray and RaycastHit (a half-line and what a ray cast hit).
namespace UnityEngine {
	public struct Ray {
		Vector3 dir;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }

		public Vector3 origin { get; set; }
		/// Always of length 1.
		public Vector3 direction { get { return dir; } set { dir = value.normalized; } }

		public Vector3 GetPoint(float distance) { return origin + dir * distance; }
	}

	public struct RaycastHit {
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
	}
}

// Stand-in for Unity's Mesh (vertices and triangles only).
namespace UnityEngine {
	public class Mesh : Object {
		public Vector3[] vertices { get; set; } = new Vector3[0];
		/// Three vertex indices a triangle.
		public int[] triangles { get; set; } = new int[0];
	}
}

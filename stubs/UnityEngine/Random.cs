// Stand-in for Unity's Random (seeded pseudo-random numbers).
namespace UnityEngine {
	public static class Random {
		static System.Random rng = new System.Random(0);
		static int currentSeed;

		/// Setting it restarts the sequence from that seed.
		public static int seed { get { return currentSeed; } set { Reset(value); } }

		internal static void Reset(int seed) { currentSeed = seed; rng = new System.Random(seed); }

		/// max is excluded; min when max <= min.
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }

		/// Both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		/// 0..1, both ends included.
		public static float value { get { return (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24)); } }

		public static Vector3 onUnitSphere {
			get {
				// A uniform height and angle give a uniform point on the sphere.
				float zc = Range(-1f, 1f), angle = Range(0f, 2 * Mathf.PI);
				float rc = Mathf.Sqrt(1 - zc * zc);
				return new Vector3(rc * Mathf.Cos(angle), rc * Mathf.Sin(angle), zc);
			}
		}

	}
}

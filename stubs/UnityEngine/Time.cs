// Stand-in for Unity's Time (the host steps frames of 0.02 s).
namespace UnityEngine {
	public static class Time {
		/// Seconds since Host.Reset: frameCount * 0.02.
		public static float time { get { return (float)(Host.frame * 0.02); } }
		public static float deltaTime { get { return 0.02f; } }
		public static float smoothDeltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static int frameCount { get { return Host.frame; } }
	}
}

// Stand-in for Unity's Input (the touches and mouse release the host sets).
namespace UnityEngine {
	public static class Input {
		public static int touchCount { get { return Host.touches.Length; } }
		public static Touch[] touches { get { return (Touch[])Host.touches.Clone(); } }
		/// True during the frame after Host.MouseButtonUp(button).
		public static bool GetMouseButtonUp(int button) { return Host.mouseUpNow.Contains(button); }
	}
}

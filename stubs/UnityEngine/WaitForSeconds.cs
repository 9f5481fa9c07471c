// Stand-in for Unity's WaitForSeconds (a coroutine yields it to wait that long).
namespace UnityEngine {
	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

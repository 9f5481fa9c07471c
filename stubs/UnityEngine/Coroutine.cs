// Stand-in for Unity's Coroutine (a running StartCoroutine; another coroutine may yield it to wait for its end).
using System.Collections;

namespace UnityEngine {
	public sealed class Coroutine {
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		internal int resumeFrame;
		internal float resumeTime;
		internal Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
	}
}

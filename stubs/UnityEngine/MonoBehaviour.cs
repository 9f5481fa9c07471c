// Stand-in for Unity's MonoBehaviour (a script: its messages, coroutines and Invoke).
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	/// The host sends Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable and OnDestroy,
	/// found by name (private or public, the most derived one), to scripts of active scene objects.
	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, onEnabled;

		/// Runs it to its first yield at once; it goes on in the frames after.
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName) {
			MethodInfo m = Host.FindMethod(GetType(), methodName, 0, null);
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
				return null;
			}
			return StartCoroutine((IEnumerator)Host.Call(m, this, null));
		}

		public void StopAllCoroutines() { Host.StopCoroutines(this); }

		/// Calls the method of that name (no parameter) time seconds later.
		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.PendingInvoke(this, methodName, Time.time + time)); }

		/// Forgets every pending Invoke of this script.
		public void CancelInvoke() { Host.invokes.RemoveAll(i => ReferenceEquals(i.target, this)); }
	}
}

// Stand-in for Unity's engine loop: the host (example or tests) registers scenes and assets and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>The engine's part, driven by the example and the tests.</summary>
	public static class Host {
		internal sealed class PendingInvoke {
			internal readonly MonoBehaviour target;
			internal readonly string method;
			internal readonly float time;
			internal PendingInvoke(MonoBehaviour target, string method, float time) { this.target = target; this.method = method; this.time = time; }
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static int pendingLoad = -1;
		internal static int frame;
		internal static Touch[] touches = new Touch[0];
		internal static HashSet<int> mouseUpNow = new HashSet<int>(), mouseUpNext = new HashSet<int>();
		static int deferDepth;
		static readonly List<MonoBehaviour> pendingSync = new List<MonoBehaviour>();
		static readonly Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();

		/// Every URL Application.OpenURL was given since Reset.
		public static List<string> openedURLs = new List<string>();

		/// A clean world: every object destroyed (OnDestroy runs); scenes, assets, pending invokes,
		/// coroutines and loads forgotten; time and frame 0; no touches; screen 1024x768 LandscapeLeft;
		/// Random seeded 0; PlayerPrefs read again from that folder (created if missing).
		public static void Reset(string persistentDataPath) {
			deferDepth = 0;
			pendingSync.Clear();
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed && ReferenceEquals(go.transform.parent, null)) DestroyNow(go);
			objects.Clear();
			scenes.Clear();
			assets.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			pendingLoad = -1;
			frame = 0;
			touches = new Touch[0];
			mouseUpNow.Clear();
			mouseUpNext.Clear();
			Screen.width = 1024;
			Screen.height = 768;
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			Random.Reset(0);
			openedURLs.Clear();
			Application.loadedLevel = -1;
			Application.loadedLevelName = "";
			Directory.CreateDirectory(persistentDataPath);
			Application.persistentDataPath = persistentDataPath;
			PlayerPrefs.Load();
		}

		/// A scene Application.LoadLevel builds by name or by number (the order of registration).
		/// Awake runs once build has returned.
		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// Found by Resources.Load(name).
		public static void RegisterAsset(string name, Object asset) { assets[name] = asset; }

		/// An asset: outside the scene (no messages, not found, survives loads). Parent its children
		/// (new GameObject, then transform.parent) before adding their components.
		public static GameObject CreatePrefab(string name) {
			GameObject prefab = new GameObject(name);
			prefab.isAsset = true;
			return prefab;
		}

		/// Each frame: pending load; time += 0.02; Start; FixedUpdate, a physics step; Update; due
		/// Invokes and coroutines; LateUpdate; due destroys; pending load.
		public static void Step(int frames = 1) {
			for (int i = 0; i < frames; i++) {
				LoadPending();
				frame++;
				HashSet<int> swap = mouseUpNow;
				mouseUpNow = mouseUpNext;
				mouseUpNext = swap;
				mouseUpNext.Clear();
				StartPass();
				Pass("FixedUpdate");
				foreach (Object rb in Object.FindObjectsOfType(typeof(Rigidbody))) if (!rb.destroyed) ((Rigidbody)rb).Integrate(Time.fixedDeltaTime);
				Pass("Update");
				RunInvokes();
				RunCoroutines();
				Pass("LateUpdate");
				RunDestroys();
				mouseUpNow.Clear();
				LoadPending();
			}
		}

		/// Kept until set again.
		public static void SetTouches(params Touch[] touches) { Host.touches = (Touch[])touches.Clone(); }

		/// Input.GetMouseButtonUp(button) is true during the next frame.
		public static void MouseButtonUp(int button) { mouseUpNext.Add(button); }

		public static void SetScreen(int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}

		// ---- the world ----

		internal static List<GameObject> Subtree(GameObject root) {
			List<GameObject> all = new List<GameObject> { root };
			for (int i = 0; i < all.Count; i++) foreach (Transform child in all[i].transform.children) all.Add(child.gameObject);
			return all;
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in objects) foreach (Component c in go.components) if (c is MonoBehaviour b) all.Add(b);
			return all;
		}

		/// Destroyed, or Destroy was called on it (or on an object above it) with no delay.
		static bool Quiet(MonoBehaviour b) {
			if (b.destroyed || b.doomed) return true;
			for (Transform t = b.gameObject.transform; !ReferenceEquals(t, null); t = t.parent) if (t.gameObject.doomed) return true;
			return false;
		}

		internal static void BeginDefer() { deferDepth++; }

		/// At the end of a scene build or a copy: Awake and OnEnable in creation order.
		internal static void EndDefer() {
			if (--deferDepth > 0) return;
			MonoBehaviour[] due = pendingSync.ToArray();
			pendingSync.Clear();
			foreach (MonoBehaviour b in due) Sync(b);
		}

		/// Its state may have changed: send what it now needs (deferred while building).
		internal static void Touch(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (ReferenceEquals(b, null)) return;
			if (deferDepth == 0) Sync(b);
			else if (!pendingSync.Contains(b)) pendingSync.Add(b);
		}

		internal static void Refresh(GameObject go) {
			foreach (GameObject g in Subtree(go)) foreach (Component c in g.components.ToArray()) Touch(c);
		}

		/// Awake once first active; OnEnable / OnDisable as it turns on or off; coroutines stop on an inactive object.
		static void Sync(MonoBehaviour b) {
			if (b.destroyed) return;
			GameObject go = b.gameObject;
			if (!b.awoken && !go.isAssetPart && go.activeInHierarchy) {
				b.awoken = true;
				Send(b, "Awake");
				if (b.destroyed) return;
			}
			bool live = !go.isAssetPart && go.activeInHierarchy;
			bool on = live && b.awoken && b.enabledField;
			if (on && !b.onEnabled) {
				b.onEnabled = true;
				Send(b, "OnEnable");
			}
			else if (!on && b.onEnabled) {
				b.onEnabled = false;
				Send(b, "OnDisable");
			}
			if (!live) StopCoroutines(b);
		}

		internal static void DestroyNow(Object o) {
			if (Object.IsNull(o)) return;
			GameObject go = o as GameObject;
			if (!ReferenceEquals(go, null)) {
				List<GameObject> all = Subtree(go);
				foreach (GameObject g in all) foreach (Component c in g.components.ToArray()) Farewell(c);
				if (!ReferenceEquals(go.transform.parent, null)) go.transform.parent.children.Remove(go.transform);
				foreach (GameObject g in all) {
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
				}
				objects.RemoveAll(g => g.destroyed);
			}
			else if (o is Component c) {
				if (c is Transform) {
					Debug.LogError("Can't destroy Transform component of '" + c.name + "'");
					return;
				}
				Farewell(c);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		static void Farewell(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (ReferenceEquals(b, null) || b.destroyed) return;
			StopCoroutines(b);
			invokes.RemoveAll(i => ReferenceEquals(i.target, b));
			if (b.onEnabled) {
				b.onEnabled = false;
				Send(b, "OnDisable");
			}
			if (b.awoken) {
				b.awoken = false;
				Send(b, "OnDestroy");
			}
		}

		static void LoadPending() {
			if (pendingLoad < 0) return;
			int index = pendingLoad;
			pendingLoad = -1;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && ReferenceEquals(go.transform.parent, null) && !go.isAsset && !go.keepOnLoad) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			BeginDefer();
			try {
				scenes[index].Value();
			}
			finally {
				EndDefer();
			}
		}

		// ---- the frame ----

		static bool Due(float time) { return Time.time + 0.0001f >= time; }

		static void StartPass() {
			for (int round = 0; round < 100; round++) {
				bool any = false;
				foreach (MonoBehaviour b in Behaviours()) {
					if (b.started || !b.onEnabled || Quiet(b)) continue;
					any = true;
					b.started = true;
					if (Send(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
				}
				if (!any) return;
			}
		}

		static void Pass(string message) {
			foreach (MonoBehaviour b in Behaviours()) if (b.started && b.onEnabled && !Quiet(b)) Send(b, message);
		}

		static void RunInvokes() {
			foreach (PendingInvoke i in invokes.OrderBy(i => i.time).ToArray()) {
				if (!Due(i.time) || !invokes.Remove(i) || Quiet(i.target)) continue;
				MethodInfo m = FindMethod(i.target.GetType(), i.method, 0, null);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
				else Call(m, i.target, null);
			}
		}

		static void RunCoroutines() {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (Quiet(c.owner)) c.done = true;
				else if (frame >= c.resumeFrame && Due(c.resumeTime) && (c.waitFor == null || c.waitFor.done)) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunDestroys() {
			foreach (KeyValuePair<Object, float> d in destroys.ToArray()) {
				if (!Due(d.Value)) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		/// To the next yield: null waits a frame, WaitForSeconds that long, a Coroutine or IEnumerator its end.
		static void Advance(Coroutine c) {
			c.waitFor = null;
			c.resumeTime = 0;
			if (!c.routine.MoveNext()) {
				c.done = true;
				// Those waiting for it go on at once.
				foreach (Coroutine waiting in coroutines.ToArray()) if (!waiting.done && ReferenceEquals(waiting.waitFor, c)) Advance(waiting);
			}
			if (c.done) return;
			object yielded = c.routine.Current;
			c.resumeFrame = frame + 1;
			if (yielded is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
			else if (yielded is Coroutine other) c.waitFor = other;
			else if (yielded is IEnumerator nested) c.waitFor = StartCoroutine(c.owner, nested);
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, owner)) c.done = true;
		}

		// ---- messages ----

		/// The most derived method of that name with that many parameters (one that takes arg), private or public.
		internal static MethodInfo FindMethod(Type type, string name, int parameters, object arg) {
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length != parameters) continue;
					if (parameters == 1 && arg != null && !p[0].ParameterType.IsInstanceOfType(arg)) continue;
					return m;
				}
			}
			return null;
		}

		internal static object Call(MethodInfo m, MonoBehaviour target, object[] args) {
			return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		/// A message with no parameter to one script; returns what the method returned.
		static object Send(MonoBehaviour b, string message) {
			string key = b.GetType().AssemblyQualifiedName + ":" + message;
			MethodInfo m;
			if (!messageCache.TryGetValue(key, out m)) messageCache[key] = m = FindMethod(b.GetType(), message, 0, null);
			return m == null ? null : Call(m, b, null);
		}

		/// SendMessage: every script of an active scene object that has the method.
		internal static void Send(GameObject go, string message, bool hasArg, object arg) {
			if (go.isAssetPart || !go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (ReferenceEquals(b, null) || b.destroyed) continue;
				MethodInfo m = (hasArg ? FindMethod(b.GetType(), message, 1, arg) : null) ?? FindMethod(b.GetType(), message, 0, null);
				if (m == null) continue;
				received = true;
				Call(m, b, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			if (!received) Debug.LogWarning("SendMessage " + message + " has no receiver!");
		}
	}
}

// Stand-in for Unity's Object (Unity's null, Instantiate, Destroy, DontDestroyOnLoad, FindObjectsOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		string objectName = "";
		/// Gone: compares equal to null and is false as a bool.
		internal bool destroyed;
		/// Destroy was called with no delay: it goes at the end of the frame and gets no more messages.
		internal bool doomed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		/// Deferred to the end of the frame (or t seconds later); a GameObject goes with its children.
		public static void Destroy(Object obj, float t = 0f) {
			if (IsNull(obj)) return;
			if (t <= 0) obj.doomed = true;
			Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// Its root GameObject survives Application.LoadLevel.
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (!IsNull(go)) go.transform.root.gameObject.keepOnLoad = true;
		}

		/// The active scene objects of that type, in an array of that element type.
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.objects) {
				if (go.destroyed || go.isAssetPart || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		// Instantiate: a new GameObject tree with new components, then their public (for engine types: all)
		// fields copied; references into the copied tree point at the copies. Awake runs once all is set.
		static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation) {
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
			if (ReferenceEquals(source, null)) {
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			Host.BeginDefer();
			try {
				GameObject root = CopyTree(source, null, map, sources);
				root.name = source.name + "(Clone)";
				root.transform.localPosition = placed ? position : source.transform.position;
				root.transform.localRotation = placed ? rotation : source.transform.rotation;
				foreach (Component c in sources) {
					Component copy = (Component)map[c];
					if (c is Behaviour b) ((Behaviour)copy).enabledField = b.enabledField;
					for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
						CopyFields(t, c, copy, map);
				}
			}
			finally {
				Host.EndDefer();
			}
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> sources) {
			GameObject copy = new GameObject(source.name);
			copy.activeSelfField = source.activeSelfField;
			copy.layer = source.layer;
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.ToArray()) {
				if (c is Transform) continue;
				map[c] = copy.AddComponent(c.GetType());
				sources.Add(c);
			}
			foreach (Transform child in source.transform.children.ToArray()) CopyTree(child.gameObject, copy.transform, map, sources);
			return copy;
		}

		// Fields declared on type: all of them for engine and plug-in stand-ins (their state is often
		// behind properties), else Unity's serialized ones (public, not [NonSerialized]).
		static void CopyFields(Type type, object source, object copy, Dictionary<object, object> map) {
			bool engine = type.Assembly == typeof(Object).Assembly;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
				if (!engine && !f.IsPublic) continue;
				f.SetValue(copy, CopyValue(f.GetValue(source), map));
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map) {
			if (value == null) return null;
			object known;
			if (value is Object) return map.TryGetValue(value, out known) ? known : value;
			Type t = value.GetType();
			if (t.IsArray) {
				Array from = (Array)value;
				Array to = Array.CreateInstance(t.GetElementType(), from.Length);
				for (int i = 0; i < from.Length; i++) to.SetValue(CopyValue(from.GetValue(i), map), i);
				return to;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList to = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) to.Add(CopyValue(item, map));
				return to;
			}
			if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !IsSystemType(t)) {
				if (map.TryGetValue(value, out known)) return known;
				object to = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				map[value] = to;
				for (Type b = t; b != typeof(object); b = b.BaseType) CopyFields(b, value, to, map);
				return to;
			}
			return value;
		}

		static bool IsSystemType(Type t) {
			string assembly = t.Assembly.GetName().Name;
			return assembly.StartsWith("System") || assembly.StartsWith("Microsoft") || assembly == "mscorlib" || assembly == "netstandard";
		}
	}
}

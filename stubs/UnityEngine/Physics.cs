// Stand-in for Unity's physics types (Rigidbody, colliders, Collision; no gravity and no collision detection: the host steps bodies and delivers collisions).
namespace UnityEngine {
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component {
		// Gathered since the last step: accelerations (times dt at the step) and velocity changes.
		Vector3 acceleration, velocityChange, angularAcceleration, angularVelocityChange;

		public Vector3 velocity { get; set; }
		/// World axis, radians per second.
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public float mass { get; set; } = 1;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			Gather(force, mode, ref acceleration, ref velocityChange);
		}

		/// A torque about the body's own axes.
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) {
			Gather(transform.rotation * torque, mode, ref angularAcceleration, ref angularVelocityChange);
		}

		void Gather(Vector3 v, ForceMode mode, ref Vector3 perSecond, ref Vector3 atOnce) {
			switch (mode) {
				case ForceMode.Force: perSecond += v / mass; break;
				case ForceMode.Acceleration: perSecond += v; break;
				case ForceMode.Impulse: atOnce += v / mass; break;
				default: atOnce += v; break;
			}
		}

		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }

		/// One physics step: the gathered forces change the velocities, which move and turn the body.
		internal void Integrate(float dt) {
			if (!isKinematic) {
				velocity += acceleration * dt + velocityChange;
				angularVelocity += angularAcceleration * dt + angularVelocityChange;
				transform.position += velocity * dt;
				float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
				if (angle > 0) transform.rotation = Quaternion.AngleAxis(angle, angularVelocity) * transform.rotation;
			}
			acceleration = velocityChange = angularAcceleration = angularVelocityChange = Vector3.zero;
		}
	}

	public class PhysicMaterial : Object {
		public float bounciness { get; set; }
	}

	public class Collider : Component {
		PhysicMaterial mat;

		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		/// Made on first use.
		public PhysicMaterial material {
			get { if (mat == null) mat = new PhysicMaterial(); return mat; }
			set { mat = value; }
		}
	}

	public class CapsuleCollider : Collider {
		public float height { get; set; } = 2;
		public float radius { get; set; } = 0.5f;
	}

	public class MeshCollider : Collider {
		public Mesh sharedMesh { get; set; }

		/// The nearest triangle of the mesh (in world space, either face) that the ray meets within maxDistance.
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			if (!enabled || sharedMesh == null) return false;
			Vector3[] verts = sharedMesh.vertices;
			int[] tris = sharedMesh.triangles;
			Vector3[] world = new Vector3[verts.Length];
			for (int i = 0; i < verts.Length; i++) world[i] = transform.TransformPoint(verts[i]);
			Vector3 o = ray.origin, d = ray.direction;
			bool found = false;
			float best = maxDistance;
			for (int i = 0; i + 2 < tris.Length; i += 3) {
				// Möller–Trumbore.
				Vector3 a = world[tris[i]], e1 = world[tris[i + 1]] - a, e2 = world[tris[i + 2]] - a;
				Vector3 p = Vector3.Cross(d, e2);
				float det = Vector3.Dot(e1, p);
				if (System.Math.Abs(det) < 1e-9f) continue;
				Vector3 s = o - a;
				float u = Vector3.Dot(s, p) / det;
				if (u < 0 || u > 1) continue;
				Vector3 q = Vector3.Cross(s, e1);
				float v = Vector3.Dot(d, q) / det;
				if (v < 0 || u + v > 1) continue;
				float t = Vector3.Dot(e2, q) / det;
				if (t < 0 || t > best) continue;
				Vector3 n = Vector3.Cross(e1, e2).normalized;
				if (Vector3.Dot(n, d) > 0) n = -n;
				best = t;
				found = true;
				hit = new RaycastHit { point = ray.GetPoint(t), normal = n, distance = t, collider = this };
			}
			return found;
		}
	}

	public struct ContactPoint {
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider otherCollider { get; set; }
	}

	/// A collision as the host reports it to one of the two objects: the other collider and the contacts.
	public class Collision {
		public Collision(Collider other, params ContactPoint[] contacts) { collider = other; this.contacts = contacts; }

		public ContactPoint[] contacts { get; }
		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.GetComponent<Rigidbody>(); } }
	}
}

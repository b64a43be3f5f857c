// Stand-in for the Unity engine (not Unity itself): axis-aligned box colliders, ray casts, sphere
// overlaps, rigidbodies under gravity and collision messages, with only the members that the game,
// its host and its tests call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum ForceMode { Impulse }

	// A box around its transform, aligned with the world axes.
	public class Collider : Component {
		public bool enabled = true;
		public Vector3 size = new Vector3(1, 1, 1);

		Vector3 lowest { get { return transform.position - size / 2; } }
		Vector3 highest { get { return transform.position + size / 2; } }

		internal Vector3 closest (Vector3 p) {
			Vector3 lo = lowest, hi = highest;
			return new Vector3(System.Math.Clamp(p.x, lo.x, hi.x), System.Math.Clamp(p.y, lo.y, hi.y), System.Math.Clamp(p.z, lo.z, hi.z));
		}

		internal bool overlaps (Collider other) {
			Vector3 a = lowest, b = highest, c = other.lowest, d = other.highest;
			return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
		}

		// A ray that starts inside the box does not hit it.
		internal bool hit (Ray ray, out float distance, out Vector3 normal) {
			Vector3 lo = lowest, hi = highest;
			float enter = 0, exit = float.MaxValue;
			int axis = -1;
			distance = 0;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i];
				if (System.Math.Abs(d) < 1e-9f) {
					if (o < lo[i] || o > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
				if (System.Math.Min(t1, t2) > enter) {
					enter = System.Math.Min(t1, t2);
					axis = i;
				}
				exit = System.Math.Min(exit, System.Math.Max(t1, t2));
			}
			if (axis < 0 || enter > exit) return false;
			float[] n = new float[3];
			n[axis] = -System.Math.Sign(ray.direction[axis]);
			normal = new Vector3(n[0], n[1], n[2]);
			distance = enter;
			return true;
		}
	}

	public class BoxCollider : Collider {}

	public class CharacterController : Collider {}

	public class Rigidbody : Component {
		public Vector3 velocity;
		internal HashSet<Collider> touching = new HashSet<Collider>();

		// The mass is 1, so an impulse adds itself to the velocity.
		public void AddForce (Vector3 force, ForceMode mode) { velocity += force; }
		public void AddTorque (Vector3 torque, ForceMode mode) {}

		internal override Component copyTo (GameObject g) {
			Rigidbody r = (Rigidbody)base.copyTo(g);
			r.touching = new HashSet<Collider>();
			return r;
		}
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public GameObject gameObject;
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public static class LayerMask {
		public static int NameToLayer (string layerName) { return System.Array.IndexOf(Engine.layerNames, layerName); }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static IEnumerable<Collider> colliders (int layerMask) {
			return Engine.components<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
		}

		// The nearest enabled collider on the mask.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in colliders(layerMask))
				if (c.hit(ray, out float d, out Vector3 normal) && d <= distance) {
					distance = d;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * d, normal = normal, collider = c };
					found = true;
				}
			return found;
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius, int layerMask) {
			return colliders(layerMask).Where(c => Vector3.Distance(c.closest(position), position) <= radius).ToArray();
		}

		// Moves each rigidbody by gravity, in steps short enough not to pass through a thin box,
		// and sends OnCollisionEnter to both objects when one of its colliders first touches another.
		internal static void step () {
			Collider[] all = colliders(~0).ToArray();
			foreach (Rigidbody body in Engine.components<Rigidbody>()) {
				body.velocity += gravity * Time.deltaTime;
				Vector3 move = body.velocity * Time.deltaTime;
				Collider[] own = body.GetComponentsInChildren<Collider>().Where(c => c.enabled).ToArray();
				int steps = own.Length == 0 ? 1 : System.Math.Max(1, Mathf.CeilToInt(move.magnitude / 0.1f));
				for (int i = 0; i < steps; i++) {
					body.transform.position += move / steps;
					if (own.Length > 0) touch(body, own, all);
				}
			}
		}

		static void touch (Rigidbody body, Collider[] own, Collider[] all) {
			HashSet<Collider> now = new HashSet<Collider>(all.Where(c => c.enabled && !own.Contains(c) && own.Any(o => o.overlaps(c))));
			foreach (Collider c in now)
				if (!body.touching.Contains(c)) {
					ContactPoint[] contacts = { new ContactPoint { point = c.closest(body.transform.position) } };
					body.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = c.gameObject, collider = c, contacts = contacts }, SendMessageOptions.DontRequireReceiver);
					c.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = body.gameObject, collider = own[0], contacts = contacts }, SendMessageOptions.DontRequireReceiver);
				}
			body.touching = now;
		}
	}
}

// A stand-in for the Unity engine: plain box physics. Non-kinematic bodies fall and are pushed,
// and stop against other colliders; contacts, triggers and the mouse send their messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		private bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isTrigger;
		// host: the box's size
		public Vector3 size = new Vector3(1, 1, 1);

		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class BoxCollider : Collider { }

	public class Collider2D : Component {
		public bool isTrigger;
		// host: the box's size
		public Vector2 size = new Vector2(1, 1);
	}

	public class BoxCollider2D : Collider2D { }

	public class Renderer : Component {
		// host: the drawn size
		public Vector3 size = new Vector3(1, 1, 1);

		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		private Vector3 force;

		public void AddForce(Vector3 f) { force += f; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

		internal void Move(float dt, List<Collider> colliders) {
			if (isKinematic) {
				return;
			}
			velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			force = Vector3.zero;
			Vector3 step = velocity * dt;
			if (!Blocked(new Vector3(step.x, 0, 0), colliders)) {
				transform.position += new Vector3(step.x, 0, step.z);
			} else {
				velocity.x = 0;
			}
			if (!Blocked(new Vector3(0, step.y, 0), colliders)) {
				transform.position += new Vector3(0, step.y, 0);
			} else {
				velocity.y = 0;
			}
		}

		// A step is blocked when it would make one of the body's solid boxes overlap a solid box
		// that it did not overlap before.
		private bool Blocked(Vector3 step, List<Collider> colliders) {
			foreach (Collider own in gameObject.components.OfType<Collider>().Where(c => c.enabled && !c.isTrigger)) {
				Bounds moved = new Bounds(own.bounds.center + step, own.size);
				foreach (Collider other in colliders) {
					if (!other.isTrigger && other.gameObject != gameObject && moved.Intersects(other.bounds) && !own.bounds.Intersects(other.bounds)) {
						return true;
					}
				}
			}
			return false;
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		private static HashSet<Collider> hovered = new HashSet<Collider>();
		private static HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Reset() {
			hovered.Clear();
			contacts.Clear();
		}

		private static List<T> Live<T>() where T : Component {
			List<T> list = new List<T>();
			foreach (GameObject go in Engine.objects) {
				if (!go.destroyed) {
					list.AddRange(go.components.OfType<T>());
				}
			}
			return list;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return Live<Collider>().Where(c => c.enabled && Distance(c.bounds, position) <= radius).ToArray();
		}

		private static float Distance(Bounds b, Vector3 p) {
			Vector3 closest = new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z));
			return Vector3.Distance(closest, p);
		}

		/// <summary>
		/// Moves the bodies, then sends OnCollisionEnter on a new contact, OnTriggerStay each step
		/// a trigger overlaps, and OnMouseEnter / OnMouseExit as the mouse's world point moves.
		/// </summary>
		internal static void Step(float dt) {
			List<Collider> colliders = Live<Collider>().Where(c => c.enabled).ToList();
			foreach (Rigidbody body in Live<Rigidbody>()) {
				body.Move(dt, colliders);
			}
			HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider a in colliders.Where(c => !c.isTrigger && c.rigidbody && !c.rigidbody.isKinematic)) {
				Bounds near = new Bounds(a.bounds.center, a.size + new Vector3(0.002f, 0.002f, 0.002f));
				foreach (Collider b in colliders.Where(c => !c.isTrigger && c.gameObject != a.gameObject && near.Intersects(c.bounds))) {
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					touching.Add(pair);
					if (!contacts.Contains(pair)) {
						Engine.SendToObject(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
						Engine.SendToObject(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			}
			contacts = touching;
			foreach (Collider a in colliders.Where(c => c.gameObject.components.Any(s => Engine.Handles(s, "OnTriggerStay")))) {
				foreach (Collider b in colliders.Where(c => c != a && (a.isTrigger || c.isTrigger) && a.bounds.Intersects(c.bounds))) {
					Engine.SendToObject(a.gameObject, "OnTriggerStay", b);
				}
			}
			Camera camera = Camera.main;
			if (camera == null) {
				return;
			}
			Vector3 mouse = camera.ScreenToWorldPoint(Input.mousePosition);
			HashSet<Collider> now = new HashSet<Collider>(colliders.Where(c => c.bounds.min.x <= mouse.x && mouse.x < c.bounds.max.x && c.bounds.min.y <= mouse.y && mouse.y < c.bounds.max.y));
			foreach (Collider c in hovered.Where(c => !now.Contains(c) && !c.destroyed)) {
				Engine.SendToObject(c.gameObject, "OnMouseExit");
			}
			foreach (Collider c in now.Where(c => !hovered.Contains(c))) {
				Engine.SendToObject(c.gameObject, "OnMouseEnter");
			}
			hovered = now;
		}
	}

	public static class Physics2D {
		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB) {
			Vector2 min = new Vector2(System.Math.Min(pointA.x, pointB.x), System.Math.Min(pointA.y, pointB.y));
			Vector2 max = new Vector2(System.Math.Max(pointA.x, pointB.x), System.Math.Max(pointA.y, pointB.y));
			foreach (GameObject go in Engine.objects.Where(o => !o.destroyed)) {
				foreach (Collider2D c in go.components.OfType<Collider2D>()) {
					Vector3 p = c.transform.position;
					if (p.x - c.size.x / 2 < max.x && min.x < p.x + c.size.x / 2 && p.y - c.size.y / 2 < max.y && min.y < p.y + c.size.y / 2) {
						return c;
					}
				}
			}
			return null;
		}
	}
}

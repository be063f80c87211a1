// A stand-in for the Unity engine: plain box physics. Non-kinematic bodies fall and are pushed,
// and stop against other colliders; contacts, triggers and the mouse send their messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Box physics on x and y. Step moves each non-kinematic Rigidbody along x, then along y, and
	/// stops it short of solid boxes. It then sends contact, trigger and mouse messages for the
	/// live, enabled colliders, and the contacts and hovered sets carry the previous step's state.
	/// </summary>
	public class Collider : Component {
		private bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isTrigger;
		// host: the box's size
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// The box is centred on the transform and ignores its scale and rotation, unlike Unity's
		/// collider bounds.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class BoxCollider : Collider { }

	public class Collider2D : Component {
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
			float x = Allowed(new Vector3(velocity.x * dt, 0, 0), colliders);
			if (x != velocity.x * dt) {
				velocity.x = 0;
			}
			transform.position += new Vector3(x, 0, velocity.z * dt);
			float y = Allowed(new Vector3(0, velocity.y * dt, 0), colliders);
			if (y != velocity.y * dt) {
				velocity.y = 0;
			}
			transform.position += new Vector3(0, y, 0);
		}

		// How far the body's solid boxes go along the step (on x or on y) before they touch a solid
		// box that they don't overlap yet.
		private float Allowed(Vector3 step, List<Collider> colliders) {
			float length = step.x + step.y;
			foreach (Collider own in gameObject.components.OfType<Collider>().Where(c => c.enabled && !c.isTrigger)) {
				Bounds from = own.bounds;
				foreach (Collider other in colliders) {
					Bounds to = new Bounds(from.center + step, from.size);
					if (!other.isTrigger && other.gameObject != gameObject && Physics.Overlap(to, other.bounds, 0) && !Physics.Overlap(from, other.bounds, 0)) {
						float gap = step.x != 0 ? (length > 0 ? other.bounds.min.x - from.max.x : other.bounds.max.x - from.min.x) : (length > 0 ? other.bounds.min.y - from.max.y : other.bounds.max.y - from.min.y);
						length = length > 0 ? Math.Max(0, Math.Min(length, gap)) : Math.Min(0, Math.Max(length, gap));
						step = step.x != 0 ? new Vector3(length, 0, 0) : new Vector3(0, length, 0);
					}
				}
			}
			return length;
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		private static HashSet<Collider> hovered = new HashSet<Collider>();
		private static HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

		// Boxes overlap on x and y by more than a thousandth, less the margin.
		internal static bool Overlap(Bounds a, Bounds b, float margin) {
			return a.min.x < b.max.x - 0.001f + margin && b.min.x < a.max.x - 0.001f + margin && a.min.y < b.max.y - 0.001f + margin && b.min.y < a.max.y - 0.001f + margin;
		}

		internal static void Reset() {
			hovered.Clear();
			contacts.Clear();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return Engine.Live<Collider>().Where(c => c.enabled && Distance(c.bounds, position) <= radius).ToArray();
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
			List<Collider> colliders = Engine.Live<Collider>().Where(c => c.enabled).ToList();
			foreach (Rigidbody body in Engine.Live<Rigidbody>()) {
				body.Move(dt, colliders);
			}
			HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider a in colliders.Where(c => !c.isTrigger && c.rigidbody && !c.rigidbody.isKinematic)) {
				foreach (Collider b in colliders.Where(c => !c.isTrigger && c.gameObject != a.gameObject && Overlap(a.bounds, c.bounds, 0.003f))) {
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					if (touching.Contains(new KeyValuePair<Collider, Collider>(b, a))) {
						continue;
					}
					touching.Add(pair);
					if (!contacts.Contains(pair) && !contacts.Contains(new KeyValuePair<Collider, Collider>(b, a))) {
						Engine.SendToObject(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
						Engine.SendToObject(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			}
			contacts = touching;
			// OnTriggerStay is sent here without any Rigidbody, unlike Unity, which sends trigger
			// messages only when one of the pair has a body.
			foreach (Collider a in colliders.Where(c => c.gameObject.components.Any(s => Engine.Handles(s, "OnTriggerStay")))) {
				foreach (Collider b in colliders.Where(c => c != a && (a.isTrigger || c.isTrigger) && Overlap(a.bounds, c.bounds, 0))) {
					Engine.SendToObject(a.gameObject, "OnTriggerStay", b);
				}
			}
			Camera camera = Camera.main;
			if (camera == null) {
				return;
			}
			Vector3 mouse = camera.ScreenToWorldPoint(Input.mousePosition);
			// Every collider that holds the mouse's world point on x and y counts as hovered,
			// unlike Unity, which takes only the first hit of a ray from the camera.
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
			foreach (Collider2D c in Engine.Live<Collider2D>()) {
				Vector3 p = c.transform.position;
				if (p.x - c.size.x / 2 < max.x && min.x < p.x + c.size.x / 2 && p.y - c.size.y / 2 < max.y && min.y < p.y + c.size.y / 2) {
					return c;
				}
			}
			return null;
		}
	}
}

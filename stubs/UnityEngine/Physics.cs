// Stand-in for the Unity engine's physics (UnityEngine), plain: bodies move by their velocity, boxes
// are axis-aligned, and overlaps send the trigger and collision messages. Only the members that src/
// and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		bool kinematic;
		// A kinematic body keeps no velocity.
		public bool isKinematic {
			get { return kinematic; }
			set {
				kinematic = value;
				if (value) velocity = angularVelocity = new Vector3 ();
			}
		}
	}

	public class Collider : Component {
		public bool isTrigger;
		// The Rigidbody on its object or on a parent.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
				}
				return null;
			}
		}
		public virtual bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			return false;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);

		Vector3 Middle { get { return transform.TransformPoint (center); } }

		internal bool Overlaps (BoxCollider other) {
			Vector3 d = Middle - other.Middle;
			return Math.Abs (d.x) < (size.x + other.size.x) / 2 && Math.Abs (d.y) < (size.y + other.size.y) / 2 && Math.Abs (d.z) < (size.z + other.size.z) / 2;
		}

		// A box that holds the ray's start is not hit.
		public override bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			Vector3 o = ray.origin, d = ray.direction, c = Middle;
			float near = 0, far = maxDistance;
			if (Math.Abs (o.x - c.x) < size.x / 2 && Math.Abs (o.y - c.y) < size.y / 2 && Math.Abs (o.z - c.z) < size.z / 2) return false;
			if (!Slab (o.x - c.x, d.x, size.x / 2, ref near, ref far) || !Slab (o.y - c.y, d.y, size.y / 2, ref near, ref far) || !Slab (o.z - c.z, d.z, size.z / 2, ref near, ref far)) return false;
			hitInfo.point = o + d * near;
			hitInfo.distance = near;
			return true;
		}
		// Narrows near and far to where the ray lies between -half and half on one axis.
		static bool Slab (float start, float direction, float half, ref float near, ref float far) {
			if (direction == 0) return Math.Abs (start) <= half;
			float t1 = (-half - start) / direction, t2 = (half - start) / direction;
			near = Math.Max (near, Math.Min (t1, t2));
			far = Math.Min (far, Math.Max (t1, t2));
			return near <= far;
		}
	}

	public class WheelCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
		public float steerAngle;
		// Turns a minute for its body's speed.
		public float rpm { get { return (float)(attachedRigidbody.velocity.magnitude * 60 / (2 * Math.PI * radius)); } }
	}

	public struct RaycastHit {
		public Vector3 point;
		internal float distance;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public static class Physics {
		internal static HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>> ();

		// The nearest box hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			bool found = false;
			foreach (BoxCollider box in Engine.All<BoxCollider> ()) {
				RaycastHit hit;
				if (box.Raycast (new Ray (origin, direction), out hit, maxDistance) && (!found || hit.distance < hitInfo.distance)) {
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		// Moves the bodies, then tells both objects of each box on a body that meets a box not on it.
		internal static void Step () {
			foreach (Rigidbody body in Engine.All<Rigidbody> ()) {
				if (!body.isKinematic) body.transform.position = body.transform.position + body.velocity * Time.fixedDeltaTime;
			}
			List<BoxCollider> boxes = Engine.All<BoxCollider> ();
			HashSet<Tuple<BoxCollider, BoxCollider>> now = new HashSet<Tuple<BoxCollider, BoxCollider>> ();
			foreach (BoxCollider a in boxes) {
				if (a.attachedRigidbody == null) continue;
				foreach (BoxCollider b in boxes) {
					if (b.attachedRigidbody != a.attachedRigidbody && a.Overlaps (b)) now.Add (Tuple.Create (a, b));
				}
			}
			foreach (Tuple<BoxCollider, BoxCollider> pair in now) {
				if (!touching.Contains (pair)) Send (pair, "OnTriggerEnter", "OnCollisionEnter");
				Send (pair, "OnTriggerStay", null);
			}
			foreach (Tuple<BoxCollider, BoxCollider> pair in touching) {
				if (!now.Contains (pair)) Send (pair, "OnTriggerExit", null);
			}
			touching = now;
		}

		// Sends the trigger message where either box is a trigger, else the collision message, if any.
		static void Send (Tuple<BoxCollider, BoxCollider> pair, string triggerMessage, string collisionMessage) {
			bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
			if (!trigger && collisionMessage == null) return;
			Tell (pair.Item1, pair.Item2, trigger ? triggerMessage : collisionMessage, trigger);
			Tell (pair.Item2, pair.Item1, trigger ? triggerMessage : collisionMessage, trigger);
		}
		static void Tell (Collider to, Collider other, string message, bool trigger) {
			to.gameObject.SendMessage (message, trigger ? (object)other : new Collision { gameObject = other.gameObject });
		}
	}
}

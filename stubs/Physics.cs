// Stand-in for Unity's physics (Unity cannot be had here): axis-aligned boxes, plain bodies,
// triggers, collisions and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A box of size centred on its transform.</summary>
	public class Collider : Component
	{
		/// <summary>
		/// Boxes stay axis-aligned and ignore rotation; in Unity size belongs to BoxCollider, which
		/// turns with its transform.
		/// </summary>
		public Vector3 size = Vector3.one;
		public bool isTrigger;
		internal Vector3 min => transform.position - size / 2;
		internal Vector3 max => transform.position + size / 2;
		internal Transform root
		{
			get
			{
				var t = transform;
				while (t.parent != null)
					t = t.parent;
				return t;
			}
		}
	}

	public enum RigidbodyConstraints { None, FreezeRotation = 112 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1, drag;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;
		internal Vector3 force;
		public void AddForce (Vector3 f) => force += f;
		public void MoveRotation (Quaternion rot) => transform.rotation = rot;
	}

	public class CharacterJoint : Component
	{
		public Rigidbody connectedBody;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) => (this.origin, this.direction) = (origin, direction.normalized);
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new (), inside = new ();

		static bool Overlap (Vector3 min, Vector3 max, Collider b) =>
			min.x < b.max.x && max.x > b.min.x && min.y < b.max.y && max.y > b.min.y && min.z < b.max.z && max.z > b.min.z;

		/// <summary>Nearest box that the ray enters within maxDistance; a box holding the origin is not hit.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			hit = default;
			foreach (var c in Object.FindObjectsOfType<Collider> ())
			{
				float near = 0, far = maxDistance;
				for (var i = 0; i < 3; i++)
				{
					var (a, b) = ((c.min[i] - ray.origin[i]) / ray.direction[i], (c.max[i] - ray.origin[i]) / ray.direction[i]);
					near = MathF.Max (near, float.IsNaN (a) ? 0 : MathF.Min (a, b));
					far = MathF.Min (far, float.IsNaN (a) ? far : MathF.Max (a, b));
				}
				if (near > 0 && near <= far && (hit.collider == null || near < hit.distance))
					hit = new RaycastHit { collider = c, distance = near, point = ray.origin + ray.direction * near };
			}
			return hit.collider != null;
		}

		internal static void Step (float dt)
		{
			var all = Object.FindObjectsOfType<Collider> ();
			var held = Object.FindObjectsOfType<CharacterJoint> ().Select (j => j.connectedBody).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			foreach (var b in Object.FindObjectsOfType<Rigidbody> ())
			{
				var f = b.force;
				b.force = Vector3.zero;
				if (b.isKinematic || held.Contains (b))
					continue;
				// Bodies are only moved, never turned, and constraints is never read, unlike
				// Unity, which also simulates rotation.
				b.velocity = (b.velocity + (f / b.mass + (b.useGravity ? Vector3.down * 9.81f : Vector3.zero)) * dt) * MathF.Max (0, 1 - b.drag * dt);
				var move = b.velocity * dt;
				var c = b.GetComponent<Collider> ();
				var block = c == null || c.isTrigger ? null : all.FirstOrDefault (o => !o.isTrigger && o.root != c.root && !Overlap (c.min, c.max, o)
					&& Overlap (Vector3.Min (c.min, c.min + move), Vector3.Max (c.max, c.max + move), o));
				if (block == null)
				{
					b.transform.position += move;
					continue;
				}
				now.Add ((c, block));
				var v = b.velocity - (block.GetComponent<Rigidbody> ()?.velocity ?? Vector3.zero);
				b.velocity = Vector3.zero;
				if (touching.Contains ((c, block)))
					continue;
				Engine.SendTo (b.gameObject, "OnCollisionEnter", new Collision { collider = block, relativeVelocity = v });
				Engine.SendTo (block.gameObject, "OnCollisionEnter", new Collision { collider = c, relativeVelocity = v });
			}
			touching = now;
			var pairs = new HashSet<(Collider, Collider)> ();
			// Trigger messages go to any overlapping pair with a trigger even if neither side has
			// a Rigidbody, which Unity requires.
			for (var i = 0; i < all.Length; i++)
				for (var j = i + 1; j < all.Length; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].root != all[j].root && Overlap (all[i].min, all[i].max, all[j]))
						pairs.Add ((all[i], all[j]));
			foreach (var p in pairs)
				Both (p, inside.Contains (p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in inside.Where (p => !pairs.Contains (p)))
				Both (p, "OnTriggerExit");
			inside = pairs;
		}

		static void Both ((Collider a, Collider b) p, string message)
		{
			Engine.SendTo (p.a.gameObject, message, p.b);
			Engine.SendTo (p.b.gameObject, message, p.a);
		}
	}
}

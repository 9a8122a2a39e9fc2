// Stand-in for Unity's physics, plainly: bodies move by their velocity, wheels push their body,
// colliders are boxes at their objects that report when they overlap, rays find boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		/// <summary>
		/// The mode is ignored, and the force changes velocity at once, scaled by this frame's
		/// deltaTime and the mass, instead of being gathered for Unity's next physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity = velocity + force / mass * Time.deltaTime;
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
	}

	public class WheelCollider : Component
	{
		public float motorTorque;
		public float brakeTorque;
		public float rpm;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static IEnumerable<T> Live<T>() where T : Component =>
			Host.objects.Where(o => o.active).SelectMany(o => o.components.OfType<T>()).ToArray();

		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (var wheel in Live<WheelCollider>())
			{
				var rb = Body(wheel);
				if (rb == null)
					continue;
				var forward = wheel.transform.forward;
				rb.velocity = rb.velocity + forward * (wheel.motorTorque / rb.mass * dt);
				float speed = rb.velocity.magnitude;
				if (speed > 0)
					rb.velocity = rb.velocity * (Math.Max(0, speed - wheel.brakeTorque / rb.mass * dt) / speed);
				wheel.rpm = Dot(rb.velocity, forward) * 60 / MathF.PI;
			}
			foreach (var rb in Live<Rigidbody>())
				rb.transform.position = rb.transform.position + rb.velocity * dt;

			var colliders = Live<Collider>().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = Body(a), rb = Body(b);
					if ((ra == null && rb == null) || ra == rb || !Overlap(a, b))
						continue;
					now.Add((a, b));
					bool trigger = a.isTrigger || b.isTrigger;
					// Only Enter and Stay are sent: a pair that stops overlapping just drops out
					// of contacts, with no OnTriggerExit or OnCollisionExit as Unity would send.
					string message = (trigger ? "OnTrigger" : "OnCollision") + (contacts.Contains((a, b)) ? "Stay" : "Enter");
					Send(a, ra, message, trigger ? b : new Collision { gameObject = b.gameObject });
					Send(b, rb, message, trigger ? a : new Collision { gameObject = a.gameObject });
				}
			contacts = now;
		}

		// To the scripts of the collider's object and of its Rigidbody's object.
		static void Send(Collider c, Rigidbody rb, string message, object other)
		{
			foreach (var o in new[] { c.gameObject, rb?.gameObject }.Distinct())
				if (o != null)
					foreach (var script in o.components.OfType<MonoBehaviour>().ToArray())
						script.Call(message, other);
		}

		// The Rigidbody of its object or of the nearest parent.
		static Rigidbody Body(Component c)
		{
			for (var t = c.transform; t != null; t = t.parent)
				if (t.gameObject.rigidbody)
					return t.gameObject.rigidbody;
			return null;
		}

		static bool Overlap(Collider a, Collider b)
		{
			// Boxes stay axis-aligned and never turn with their objects, unlike Unity's colliders.
			Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) / 2;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}

		static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		// The nearest box that the ray enters.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			direction.Normalize();
			float nearest = float.PositiveInfinity;
			foreach (var c in Live<Collider>())
			{
				Vector3 lo = c.transform.position - c.size / 2, hi = c.transform.position + c.size / 2;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int k = 0; k < 3; k++)
				{
					float o = origin[k], d = direction[k];
					if (Math.Abs(d) < 1e-6f)
					{
						if (o < lo[k] || o > hi[k])
							exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (lo[k] - o) / d, t2 = (hi[k] - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter > 0 && enter <= exit && enter <= maxDistance && enter < nearest)
					nearest = enter;
			}
			if (float.IsPositiveInfinity(nearest))
				return false;
			hitInfo.distance = nearest;
			return true;
		}
	}
}

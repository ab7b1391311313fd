// Stand-in for Unity's physics (UnityEngine): box colliders, character controller, rigidbodies, raycasts and trigger messages.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// World box, axis-aligned: rotation is left out.
		internal virtual Bounds Box() { return Scaled(Vector3.zero, Vector3.one); }

		internal Bounds Scaled(Vector3 center, Vector3 size)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			s = Vector3.Scale(size, s);
			return new Bounds(c, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Bounds Box() { return Scaled(center, size); }
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;

		internal override Bounds Box() { return Scaled(center, new Vector3(radius * 2, height, radius * 2)); }

		// Moves the transform; no collision response.
		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;

		// Unity's default ForceMode.Force over one 0.02 s physics step, for a mass of 1.
		public void AddRelativeForce(Vector3 force)
		{
			velocity = velocity + transform.rotation * force * 0.02f;
		}
	}

	/// <summary>
	/// Only point and collider are filled in this stub; Unity's RaycastHit also carries distance,
	/// normal and more.
	/// </summary>
	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>
		/// Fixed and private in this stub, unlike Unity, where Physics.gravity is a public property
		/// that can be set.
		/// </summary>
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>(new PairComparer());
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(new PairComparer());

		/// <summary>
		/// This stub only suppresses trigger messages between the pair, and drops the pair once
		/// either collider is destroyed; Unity's overload with an ignore flag can also undo it.
		/// </summary>
		public static void IgnoreCollision(Collider a, Collider b)
		{
			ignored.Add((a, b));
		}

		// Nearest BoxCollider on the mask hit by the ray (one containing the origin is not hit).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			bool hit = false;
			foreach (BoxCollider c in Object.FindObjectsOfType(typeof(BoxCollider)))
			{
				if (!c.enabled || (layerMask & 1 << c.gameObject.layer) == 0)
					continue;
				Bounds b = c.Box();
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float o = Axis(origin, i), v = Axis(d, i), lo = Axis(b.min, i), hi = Axis(b.max, i);
					if (v == 0)
					{
						if (o < lo || o > hi)
							far = float.NegativeInfinity;
						continue;
					}
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near >= 0 && near <= far && near <= best)
				{
					best = near;
					hit = true;
					hitInfo.point = origin + d * near;
					hitInfo.collider = c;
				}
			}
			return hit;
		}

		static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		// Called by the engine each frame before Update: agents walk, bodies move, then trigger messages.
		internal static void Simulate()
		{
			// Bodies step by the frame's deltaTime with no drag, unlike Unity, which moves them on
			// its fixed timestep.
			float dt = Time.deltaTime;
			foreach (NavMeshAgent agent in Object.FindObjectsOfType(typeof(NavMeshAgent)))
				if (agent.enabled)
					agent.Walk(dt);
			foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				if (body.isKinematic)
					continue;
				if (body.useGravity)
					body.velocity = body.velocity + gravity * dt;
				body.transform.position = body.transform.position + body.velocity * dt;
			}

			ignored.RemoveWhere(p => p.Item1 == null || p.Item2 == null);
			List<Collider> live = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
				if (c.enabled)
					live.Add(c);
			List<Bounds> boxes = live.ConvertAll(c => c.Box());
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>(new PairComparer());
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					// Unlike Unity, neither object needs a Rigidbody for a trigger pair to count
					// here.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && boxes[i].Intersects(boxes[j]) && !ignored.Contains((a, b)))
					{
						now.Add((a, b));
						if (!touching.Contains((a, b)))
							entered.Add((a, b));
					}
				}
			// Pairs that parted while both stay live get OnTriggerExit; disabled or destroyed ones are dropped silently.
			List<(Collider, Collider)> exited = new List<(Collider, Collider)>();
			HashSet<Collider> liveSet = new HashSet<Collider>(live, ReferenceEqualityComparer.Instance);
			foreach ((Collider, Collider) p in touching)
				if (!now.Contains(p) && liveSet.Contains(p.Item1) && liveSet.Contains(p.Item2))
					exited.Add(p);
			touching = now;
			// OnTriggerStay is never sent by this stub, unlike Unity, which sends it each physics
			// step while a pair overlaps.
			foreach ((Collider a, Collider b) in entered)
			{
				a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
			}
			foreach ((Collider a, Collider b) in exited)
			{
				a.gameObject.SendMessage("OnTriggerExit", b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnTriggerExit", a, SendMessageOptions.DontRequireReceiver);
			}
		}

		// Unordered pairs compared by reference.
		class PairComparer : IEqualityComparer<(Collider, Collider)>
		{
			public bool Equals((Collider, Collider) p, (Collider, Collider) q)
			{
				return (object)p.Item1 == q.Item1 && (object)p.Item2 == q.Item2 || (object)p.Item1 == q.Item2 && (object)p.Item2 == q.Item1;
			}

			public int GetHashCode((Collider, Collider) p)
			{
				return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
			}
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): colliders, Rigidbody2D moved by its velocity, 2D trigger overlap and OnTriggerEnter2D. Written for this project's callers; no renderer, no sound output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public Rigidbody2D attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parentT) if (t.go.GetComponent<Rigidbody2D>() is Rigidbody2D r) return r; return null; }
		}

		// Velocity moves each body (no gravity, no collision response); then every pair of active
		// colliders where one is a trigger and one has a Rigidbody2D (not the same one) is tested, and
		// a new overlap sends OnTriggerEnter2D to both sides.
		internal static void Simulate(float dt)
		{
			foreach (Rigidbody2D body in EngineHost.components.OfType<Rigidbody2D>().ToArray())
				if (body.go.activeInHierarchy && body.velocity.sqrMagnitude > 0) body.transform.position += (Vector3)(body.velocity * dt);
			Collider2D[] all = EngineHost.components.OfType<Collider2D>().Where(c => c.enabled && c.go.activeInHierarchy).ToArray();
			Rigidbody2D[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			var entered = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					// Pairs with no trigger are skipped, so OnCollisionEnter2D is never sent here,
					// unlike Unity.
					if (!(all[i].isTrigger || all[j].isTrigger) || (bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j]) continue;
					if (!all[i].Overlaps(all[j])) continue;
					var pair = (all[i], all[j]);
					now.Add(pair);
					if (!touching.Contains(pair)) entered.Add(pair);
				}
			// Only new overlaps produce a message; ending or staying in an overlap sends nothing
			// here, while Unity sends OnTriggerExit2D and OnTriggerStay2D.
			touching = now;
			foreach (var (a, b) in entered) { a.Notify(b); b.Notify(a); }
		}

		void Notify(Collider2D other)
		{
			var targets = new List<GameObject> { go };
			Rigidbody2D body = attachedRigidbody;
			if (body != null && body.go != go) targets.Add(body.go);
			EngineHost.Send(targets.ToArray(), "OnTriggerEnter2D", other);
		}

		internal static void Reset() => touching.Clear();

		internal Vector2 Centre => transform.position;

		bool Overlaps(Collider2D o)
		{
			if (this is CircleCollider2D c1 && o is CircleCollider2D c2)
			{
				float r = c1.WorldRadius + c2.WorldRadius;
				return (c1.Centre - c2.Centre).sqrMagnitude <= r * r;
			}
			if (this is BoxCollider2D b1 && o is BoxCollider2D b2) return b1.Overlaps(b2);
			if (this is BoxCollider2D b && o is CircleCollider2D c) return b.Overlaps(c);
			if (this is CircleCollider2D cc && o is BoxCollider2D bb) return bb.Overlaps(cc);
			return false;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		// World centre and half-extent vectors along the box's own (rotated, scaled) axes.
		void Box(out Vector2 c, out Vector2 hx, out Vector2 hy)
		{
			c = Centre;
			hx = (Vector2)transform.TransformPoint(new Vector2(size.x / 2, 0)) - c;
			hy = (Vector2)transform.TransformPoint(new Vector2(0, size.y / 2)) - c;
		}
		internal bool Overlaps(BoxCollider2D o)
		{
			Box(out Vector2 c1, out Vector2 x1, out Vector2 y1);
			o.Box(out Vector2 c2, out Vector2 x2, out Vector2 y2);
			foreach (Vector2 axis in new[] { x1, y1, x2, y2 })
			{
				if (axis.sqrMagnitude < 1e-12f) continue;
				Vector2 n = axis.normalized;
				float r1 = Math.Abs(Vector2.Dot(x1, n)) + Math.Abs(Vector2.Dot(y1, n)), r2 = Math.Abs(Vector2.Dot(x2, n)) + Math.Abs(Vector2.Dot(y2, n));
				if (Math.Abs(Vector2.Dot(c2 - c1, n)) > r1 + r2) return false;
			}
			return true;
		}

		internal bool Overlaps(CircleCollider2D o)
		{
			Box(out Vector2 c, out Vector2 hx, out Vector2 hy);
			Vector2 p = o.Centre, d = p - c, closest = c;
			foreach (Vector2 h in new[] { hx, hy })
			{
				float len = h.magnitude;
				if (len < 1e-6f) continue;
				closest += h / len * Mathf.Clamp(Vector2.Dot(d, h / len), -len, len);
			}
			return (p - closest).sqrMagnitude <= o.WorldRadius * o.WorldRadius;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
	}
}

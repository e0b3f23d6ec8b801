// Stand-in for the Unity engine's 2D physics, written for this project: bodies fall and move by
// their velocity and stop against solid colliders on the axis of least overlap. Every collider is
// an axis-aligned box (a circle counts as its square); messages go once per pair of objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		/// <summary>Adds the velocity change that the force gives over one physics step.</summary>
		public void AddForce(Vector2 force) => velocity += force * (EngineHost.FixedTime / mass);
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		internal abstract Vector2 Size { get; }

		/// <summary>The box in world space, scaled with the object.</summary>
		internal Rect Box
		{
			get
			{
				var scale = transform.localScale;
				var position = transform.position;
				float width = Size.x * Math.Abs(scale.x), height = Size.y * Math.Abs(scale.y);
				return new Rect(position.x + offset.x * scale.x - width / 2, position.y + offset.y * scale.y - height / 2, width, height);
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 Size => size;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 Size => new Vector2(radius * 2, radius * 2);
	}

	public struct ContactPoint2D
	{
		public Vector2 normal;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Collider2D collider;
		public ContactPoint2D[] contacts;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		const float touchGap = 1e-3f;
		static Dictionary<(GameObject, GameObject), (Collider2D, Collider2D)> touching = new(), overlapping = new();

		internal static void Clear()
		{
			touching.Clear();
			overlapping.Clear();
		}

		/// <summary>An enabled collider on a layer of the mask that the circle touches, else null.</summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
			EngineHost.All<Collider2D>().FirstOrDefault(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && Near(c.Box, point, radius));

		static bool Near(Rect box, Vector2 point, float radius)
		{
			float dx = point.x - Mathf.Clamp(point.x, box.xMin, box.xMax), dy = point.y - Mathf.Clamp(point.y, box.yMin, box.yMax);
			return dx * dx + dy * dy <= radius * radius;
		}

		static (float x, float y) Overlap(Rect a, Rect b) =>
			(Math.Min(a.xMax, b.xMax) - Math.Max(a.xMin, b.xMin), Math.Min(a.yMax, b.yMax) - Math.Max(a.yMin, b.yMin));

		/// <summary>The unit normal from other toward own, on the axis of least overlap.</summary>
		static Vector2 Normal(Rect own, Rect other)
		{
			var overlap = Overlap(own, other);
			return overlap.x < overlap.y
				? new Vector2(own.center.x >= other.center.x ? 1 : -1, 0)
				: new Vector2(0, own.center.y >= other.center.y ? 1 : -1);
		}

		internal static void Step(float dt)
		{
			var colliders = EngineHost.All<Collider2D>().Where(c => c.enabled).ToList();
			foreach (var body in EngineHost.All<Rigidbody2D>())
			{
				body.velocity += gravity * dt;
				body.transform.position += (Vector3)(body.velocity * dt);
				foreach (var own in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
					foreach (var other in colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger))
					{
						var overlap = Overlap(own.Box, other.Box);
						if (overlap.x <= 0 || overlap.y <= 0)
							continue;
						var normal = Normal(own.Box, other.Box);
						body.transform.position += (Vector3)(normal * Math.Min(overlap.x, overlap.y));
						if (body.velocity.x * normal.x < 0)
							body.velocity.x = 0;
						if (body.velocity.y * normal.y < 0)
							body.velocity.y = 0;
					}
			}

			var touchingNow = new Dictionary<(GameObject, GameObject), (Collider2D, Collider2D)>();
			var overlappingNow = new Dictionary<(GameObject, GameObject), (Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !a.GetComponent<Rigidbody2D>() && !b.GetComponent<Rigidbody2D>())
						continue;
					var overlap = Overlap(a.Box, b.Box);
					if (a.isTrigger || b.isTrigger)
					{
						if (overlap.x > 0 && overlap.y > 0)
							overlappingNow.TryAdd((a.gameObject, b.gameObject), (a, b));
					}
					else if (overlap.x > -touchGap && overlap.y > -touchGap)
						touchingNow.TryAdd((a.gameObject, b.gameObject), (a, b));
				}

			Notify(touchingNow, touching, "OnCollisionEnter2D", Hit);
			Notify(overlappingNow, overlapping, "OnTriggerEnter2D", (own, other) => other);
			Notify(overlapping, overlappingNow, "OnTriggerExit2D", (own, other) => other);
			touching = touchingNow;
			overlapping = overlappingNow;
		}

		static Collision2D Hit(Collider2D own, Collider2D other) => new Collision2D
		{
			gameObject = other.gameObject,
			collider = other,
			contacts = new[] { new ContactPoint2D { normal = Normal(own.Box, other.Box) } },
		};

		/// <summary>Sends the message to both objects of each pair in pairs and not in others, with
		/// what argument makes of the receiver's collider and the other's.</summary>
		static void Notify(Dictionary<(GameObject, GameObject), (Collider2D, Collider2D)> pairs, Dictionary<(GameObject, GameObject), (Collider2D, Collider2D)> others, string message, Func<Collider2D, Collider2D, object> argument)
		{
			foreach (var (pair, (a, b)) in pairs)
				if (!others.ContainsKey(pair))
				{
					EngineHost.Send(a.gameObject, message, argument(a, b));
					EngineHost.Send(b.gameObject, message, argument(b, a));
				}
		}
	}
}

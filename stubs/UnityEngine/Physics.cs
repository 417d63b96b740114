// A stand-in for the Unity engine: plain 2D physics of axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		internal List<Collider2D> touching = new List<Collider2D>();

		public void AddForce(Vector2 force)
		{
			velocity = new Vector2(velocity.x + force.x / mass * Time.deltaTime, velocity.y + force.y / mass * Time.deltaTime);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 center;

		internal Rect Box(float dx = 0, float dy = 0)
		{
			Vector3 p = transform.position;
			// Ignores the transform's localScale, which Unity applies to a collider's size.
			return new Rect(p.x + center.x - size.x / 2 + dx, p.y + center.y - size.y / 2 + dy, size.x, size.y);
		}
	}

	public class Collision2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		const float gravity = 9.81f, skin = .001f;
		static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			// Only BoxCollider2D shapes are tested, whereas Unity tests every Collider2D.
			return Colliders().FirstOrDefault(c =>
			{
				Rect b = c.Box();
				float dx = point.x - Math.Clamp(point.x, b.x, b.x + b.width), dy = point.y - Math.Clamp(point.y, b.y, b.y + b.height);
				return (layerMask & 1 << c.gameObject.layer) != 0 && dx * dx + dy * dy <= radius * radius;
			});
		}

		static BoxCollider2D[] Colliders()
		{
			return Engine.scene.SelectMany(g => g.GetComponents<BoxCollider2D>()).Where(c => c.enabled).ToArray();
		}

		static bool Overlaps(Rect a, Rect b)
		{
			return a.x < b.x + b.width - skin && b.x < a.x + a.width - skin && a.y < b.y + b.height - skin && b.y < a.y + a.height - skin;
		}

		/// <summary>
		/// Moves each body one axis at a time and stops it at the first solid box, with no bounce,
		/// friction or rotation, unlike Unity's solver. Triggers get OnTriggerEnter2D only, never
		/// Stay or Exit.
		/// </summary>
		internal static void Step()
		{
			var entered = new HashSet<(Collider2D, Collider2D)>();
			foreach (Rigidbody2D body in Engine.scene.SelectMany(g => g.GetComponents<Rigidbody2D>()).ToArray())
			{
				GameObject g = body.gameObject;
				body.velocity.y -= gravity * Time.deltaTime;
				BoxCollider2D[] all = Colliders(), own = all.Where(c => c.gameObject == g).ToArray();
				var touched = new List<(Collider2D a, Collider2D b)>();
				for (int axis = 0; axis < 2; axis++)
				{
					float d = (axis == 0 ? body.velocity.x : body.velocity.y) * Time.deltaTime;
					foreach (BoxCollider2D a in own.Where(c => !c.isTrigger))
						foreach (BoxCollider2D b in all.Where(c => c.gameObject != g && !c.isTrigger))
						{
							Rect ra = a.Box(), rb = b.Box();
							if (Overlaps(ra, rb) || !Overlaps(a.Box(axis == 0 ? d : 0, axis == 1 ? d : 0), rb)) continue;
							if (axis == 0)
							{
								d = d > 0 ? rb.x - ra.x - ra.width : rb.x + rb.width - ra.x;
								body.velocity.x = 0;
							}
							else
							{
								d = d > 0 ? rb.y - ra.y - ra.height : rb.y + rb.height - ra.y;
								body.velocity.y = 0;
							}
							touched.Add((a, b));
						}
					g.transform.position += axis == 0 ? new Vector3(d, 0, 0) : new Vector3(0, d, 0);
				}
				foreach (var (a, b) in touched.Where(t => !body.touching.Contains(t.b)))
				{
					g.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
					b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
				}
				body.touching = touched.Select(t => t.b).ToList();
				foreach (BoxCollider2D a in own)
					foreach (BoxCollider2D b in all.Where(c => c.gameObject != g && (c.isTrigger || a.isTrigger) && Overlaps(a.Box(), c.Box())))
					{
						entered.Add((a, b));
						if (triggers.Contains((a, b))) continue;
						g.SendMessage("OnTriggerEnter2D", b);
						b.gameObject.SendMessage("OnTriggerEnter2D", a);
					}
			}
			triggers = entered;
		}
	}
}

// A plain stand-in of Unity's 2D physics: axis-aligned boxes, bodies moved by their velocity (no gravity, nothing
// pushed apart), casts and overlaps, and OnCollisionEnter2D when a body's box starts to overlap another; not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3 (value.x, value.y, transform.position.z); }
		}

		/// <summary>
		/// Mass counts as 1 in this stub; Unity divides the force by the body's mass before adding
		/// it to the velocity.
		/// </summary>
		public void AddForce (Vector2 force) { velocity += force * Time.deltaTime; }
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		// The box in the world: scaled with the object, not turned.
		internal Vector2[] Box () {
			Vector3 s = transform.lossyScale;
			Vector2 centre = (Vector2)transform.position + new Vector2 (offset.x * s.x, offset.y * s.y);
			Vector2 half = new Vector2 (Math.Abs (size.x * s.x), Math.Abs (size.y * s.y)) / 2f;
			return new Vector2[] { centre - half, centre + half };
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;

		public static implicit operator bool (RaycastHit2D hit) { return hit.collider != null; }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~4;

		internal static HashSet<(BoxCollider2D, BoxCollider2D)> m_touching = new HashSet<(BoxCollider2D, BoxCollider2D)> ();

		static List<BoxCollider2D> Colliders (int _layerMask) {
			var found = new List<BoxCollider2D> ();
			foreach (GameObject go in Engine.m_objects) {
				// Only the first BoxCollider2D of an object takes part, and no other collider
				// shape; Unity uses every collider on the object.
				BoxCollider2D c = go.GetComponent<BoxCollider2D> ();
				if (c != null && c.enabled && (_layerMask & 1 << go.layer) != 0 && go.activeInHierarchy) {
					found.Add (c);
				}
			}
			return found;
		}

		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			RaycastHit2D[] hits = BoxCastAll (origin, Vector2.zero, 0f, direction, distance, layerMask);
			return hits.Length > 0 ? hits[0] : new RaycastHit2D ();
		}

		// The box is swept without turning by angle; hits come nearest first, one that starts inside at distance 0.
		public static RaycastHit2D[] BoxCastAll (Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			direction = direction.normalized;
			var hits = new List<RaycastHit2D> ();
			foreach (BoxCollider2D c in Colliders (layerMask)) {
				Vector2[] box = c.Box ();
				float near = 0f, far = distance;
				if (Slab (origin.x, direction.x, box[0].x - size.x / 2f, box[1].x + size.x / 2f, ref near, ref far)
				    && Slab (origin.y, direction.y, box[0].y - size.y / 2f, box[1].y + size.y / 2f, ref near, ref far)) {
					hits.Add (new RaycastHit2D { collider = c, point = origin + direction * near, distance = near });
				}
			}
			hits.Sort ((a, b) => a.distance.CompareTo (b.distance));
			return hits.ToArray ();
		}

		static bool Slab (float _origin, float _direction, float _min, float _max, ref float _near, ref float _far) {
			if (_direction == 0f) {
				return _origin >= _min && _origin <= _max;
			}
			float t1 = (_min - _origin) / _direction, t2 = (_max - _origin) / _direction;
			_near = Math.Max (_near, Math.Min (t1, t2));
			_far = Math.Min (_far, Math.Max (t1, t2));
			return _near <= _far;
		}

		public static Collider2D[] OverlapAreaAll (Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers) {
			var area = new Vector2[] { new Vector2 (Math.Min (pointA.x, pointB.x), Math.Min (pointA.y, pointB.y)),
			                           new Vector2 (Math.Max (pointA.x, pointB.x), Math.Max (pointA.y, pointB.y)) };
			return Colliders (layerMask).FindAll (c => Overlap (c.Box (), area)).ToArray ();
		}

		static bool Overlap (Vector2[] _a, Vector2[] _b) {
			return _a[0].x < _b[1].x && _b[0].x < _a[1].x && _a[0].y < _b[1].y && _b[0].y < _a[1].y;
		}

		// Bodies move by their velocity; each pair with a body whose boxes start to overlap is told, both sides.
		internal static void Step () {
			foreach (GameObject go in Engine.m_objects) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D> ();
				if (body != null && go.activeInHierarchy) {
					body.position += body.velocity * Time.deltaTime;
				}
			}
			List<BoxCollider2D> colliders = Colliders (~0);
			var boxes = colliders.ConvertAll (c => c.Box ());
			var moving = colliders.ConvertAll (c => c.GetComponent<Rigidbody2D> () != null);
			var touching = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					if ((moving[i] || moving[j]) && Overlap (boxes[j], boxes[i])) {
						touching.Add ((colliders[i], colliders[j]));
					}
				}
			}
			// Only entry is reported here. No OnCollisionStay2D or OnCollisionExit2D messages are
			// sent, as Unity sends them.
			foreach (var pair in touching) {
				if (!m_touching.Contains (pair)) {
					pair.Item1.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { collider = pair.Item2 }, SendMessageOptions.DontRequireReceiver);
					pair.Item2.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { collider = pair.Item1 }, SendMessageOptions.DontRequireReceiver);
				}
			}
			m_touching = touching;
		}
	}
}

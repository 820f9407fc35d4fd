// Stand-in for the Unity engine, not Unity's code: bodies, colliders, contacts and raycasts in
// 2D. Colliders are boxes; there is no gravity and no collision response.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		[NonSerialized] internal Vector2 force;

		// Applied at the next physics step: velocity += force / mass × fixed step.
		public void AddForce(Vector2 force) {
			this.force = this.force + force;
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;

		// Half the box's world size.
		internal abstract Vector2 extents { get; }

		internal Vector3 center { get { return transform.position; } }

		// The Rigidbody2D on this object or its nearest parent.
		internal Rigidbody2D body { get { return BodyOf(transform); } }

		static Rigidbody2D BodyOf(Transform t) {
			return t == null ? null : t.GetComponent<Rigidbody2D>() ?? BodyOf(t.parent);
		}

		internal bool Overlaps(Vector3 otherCenter, Vector2 otherExtents) {
			return Math.Abs(center.x - otherCenter.x) <= extents.x + otherExtents.x && Math.Abs(center.y - otherCenter.y) <= extents.y + otherExtents.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 extents {
			get { Vector3 scale = transform.lossyScale; return new Vector2(size.x * Math.Abs(scale.x) / 2, size.y * Math.Abs(scale.y) / 2); }
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 extents {
			get { Vector3 scale = transform.lossyScale; float r = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y)); return new Vector2(r, r); }
		}
	}

	// What one side of a contact is told: the other side.
	public class Collision2D
	{
		public Collider2D collider { get; internal set; }

		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
	}

	public static class Physics2D
	{
		// The nearest enabled collider on the mask along the ray.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			RaycastHit2D hit = new RaycastHit2D();
			float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
			float dx = direction.x / length, dy = direction.y / length;
			foreach (Collider2D collider in Engine.Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0)) {
				float near = 0, far = distance;
				if (Slab(origin.x, dx, collider.center.x, collider.extents.x, ref near, ref far) && Slab(origin.y, dy, collider.center.y, collider.extents.y, ref near, ref far)) {
					distance = near;
					hit.collider = collider;
					hit.point = new Vector2(origin.x + dx * near, origin.y + dy * near);
				}
			}
			return hit;
		}

		// Narrows [near, far] to where the ray is within center ± extent on one axis.
		static bool Slab(float origin, float direction, float center, float extent, ref float near, ref float far) {
			if (direction == 0) {
				return Math.Abs(origin - center) <= extent;
			}
			float t1 = (center - extent - origin) / direction, t2 = (center + extent - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public static class LayerMask
	{
		// -1 for an unknown name.
		public static int NameToLayer(string layerName) {
			return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(Engine.layers, layerName);
		}
	}
}

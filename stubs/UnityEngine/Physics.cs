// Stand-in for UnityEngine's Ray, RaycastHit, Physics.Raycast, Collider, BoxCollider and Rigidbody: ray tests against the scene's box colliders, and a rigidbody that only keeps its values.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		// The nearest enabled collider of an active object that the ray enters within distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				float d;
				if (c.enabled && c.Intersect(ray, out d) && d <= distance)
				{
					distance = d;
					hitInfo.collider = c;
					found = true;
				}
			}
			return found;
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled { get; set; } = true;

		internal abstract bool Intersect(Ray ray, out float distance);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// Each world half-axis a of the box bounds the ray by |a.(p - c)| <= a.a; a ray starting inside misses.
		internal override bool Intersect(Ray ray, out float distance)
		{
			Vector3 c = transform.TransformPoint(center);
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			bool hit = Slab(transform.TransformPoint(center + new Vector3(size.x / 2, 0, 0)) - c, c, ray, ref tMin, ref tMax)
				&& Slab(transform.TransformPoint(center + new Vector3(0, size.y / 2, 0)) - c, c, ray, ref tMin, ref tMax)
				&& Slab(transform.TransformPoint(center + new Vector3(0, 0, size.z / 2)) - c, c, ray, ref tMin, ref tMax);
			distance = tMin;
			return hit && tMin <= tMax && tMin >= 0;
		}

		static bool Slab(Vector3 axis, Vector3 c, Ray ray, ref float tMin, ref float tMax)
		{
			float e = Vector3.Dot(axis, axis), s = Vector3.Dot(axis, ray.origin - c), k = Vector3.Dot(axis, ray.direction);
			if (Math.Abs(k) < 1e-9f)
				return Math.Abs(s) <= e;
			float t1 = (-e - s) / k, t2 = (e - s) / k;
			tMin = Math.Max(tMin, Math.Min(t1, t2));
			tMax = Math.Min(tMax, Math.Max(t1, t2));
			return true;
		}
	}

	public enum ForceMode
	{
		Force
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public float drag { get; set; }
		public Vector3 inertiaTensor { get; set; }

		// A force over this frame's step on a unit mass; nothing integrates the velocity into the pose.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += force * Time.deltaTime;
		}
	}
}

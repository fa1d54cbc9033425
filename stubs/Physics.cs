// Stand-in for the Unity engine's cameras, colliders, raycasts and rigidbodies: a collider is a box of its
// object's localScale around its position; bodies move by their velocity, with no gravity and no collisions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Component
	{
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, position - transform.position); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public class PhysicMaterial : Object { }

	public class Collider : Component
	{
		public PhysicMaterial material = new PhysicMaterial();
		public bool isTrigger;
	}

	public class MeshCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = RaycastAll(ray).OrderBy(h => h.distance).FirstOrDefault();
			return hitInfo.collider != null;
		}

		// Every collider the ray enters, active ones only; one the ray starts inside is not hit.
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.gameObject.activeInHierarchy) continue;
				float near = float.MinValue, far = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					float lo = c.transform.position[i] - c.transform.localScale[i] / 2, hi = lo + c.transform.localScale[i];
					if (d == 0)
					{
						if (o < lo || o > hi) far = float.MinValue;
						continue;
					}
					near = Math.Max(near, Math.Min((lo - o) / d, (hi - o) / d));
					far = Math.Min(far, Math.Max((lo - o) / d, (hi - o) / d));
				}
				if (near >= 0 && near <= far) hits.Add(new RaycastHit { collider = c, distance = near });
			}
			return hits.ToArray();
		}
	}

	[Flags]
	public enum RigidbodyConstraints { FreezePositionX = 2, FreezeRotationY = 32, FreezeRotationZ = 64 }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
	}
}

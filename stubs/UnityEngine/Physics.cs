// Stand-in for the Unity engine: raycasts against collider boxes, layers, colliders, Rigidbody, CharacterController, Collision.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
			Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
			Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
			Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) =>
			Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end), DefaultRaycastLayers);

		// Nearest hit on the world box of an enabled collider on an active object, on a layer in the mask.
		// As in the engine, a box the ray starts inside is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
			Cast(origin, direction, out hitInfo, maxDistance, layerMask, null);

		// With a mover (a CharacterController's object) triggers and the mover's own colliders are passed through.
		internal static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, GameObject mover)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			if (d == Vector3.zero)
				return false;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (mover != null && (c.isTrigger || c.gameObject == mover)) || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Bounds b = c.bounds;
				Vector3 lo = b.min, hi = b.max;
				float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
				int axis = 0;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z;
					float v = i == 0 ? d.x : i == 1 ? d.y : d.z;
					float l = i == 0 ? lo.x : i == 1 ? lo.y : lo.z;
					float h = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
					if (Math.Abs(v) < 1e-8f)
					{
						miss = o < l || o > h;
						continue;
					}
					float t1 = (l - o) / v, t2 = (h - o) / v;
					if (t1 > t2)
						(t1, t2) = (t2, t1);
					if (t1 > tNear)
					{
						tNear = t1;
						axis = i;
					}
					tFar = Math.Min(tFar, t2);
					miss = tNear > tFar;
				}
				if (miss || tNear < 0f || tNear > best)
					continue;
				best = tNear;
				found = true;
				float s = axis == 0 ? -Math.Sign(d.x) : axis == 1 ? -Math.Sign(d.y) : -Math.Sign(d.z);
				hitInfo = new RaycastHit
				{
					point = origin + d * tNear,
					normal = new Vector3(axis == 0 ? s : 0f, axis == 1 ? s : 0f, axis == 2 ? s : 0f),
					collider = c,
				};
			}
			return found;
		}
	}

	public struct LayerMask
	{
		public int value;

		static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
		};

		// Unity's built-in layers; every other name gets the next free layer from 8 up, the same each time.
		public static int NameToLayer(string layerName)
		{
			if (!layers.TryGetValue(layerName, out int layer))
			{
				layer = 8 + layers.Count - 5;
				layers[layerName] = layer;
			}
			return layer;
		}

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	// A collider's box in its own space is a unit box unless a subclass says otherwise (MeshCollider keeps it).
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 LocalCenter => Vector3.zero;
		internal virtual Vector3 LocalExtents => Vector3.one * 0.5f;

		// The world-space axis-aligned box around the collider's box as its transform places it.
		public Bounds bounds
		{
			get
			{
				Vector3 c = transform.TransformPoint(LocalCenter), e = LocalExtents;
				Vector3 ax = transform.TransformPoint(LocalCenter + new Vector3(e.x, 0f, 0f)) - c;
				Vector3 ay = transform.TransformPoint(LocalCenter + new Vector3(0f, e.y, 0f)) - c;
				Vector3 az = transform.TransformPoint(LocalCenter + new Vector3(0f, 0f, e.z)) - c;
				return new Bounds(c, 2f * new Vector3(
					Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
					Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
					Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z)));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter => center;
		internal override Vector3 LocalExtents => size * 0.5f;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Vector3 LocalCenter => center;
		internal override Vector3 LocalExtents => Vector3.one * radius;
	}

	public class MeshCollider : Collider
	{
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotation = 112,
		FreezeAll = 126,
	}

	public enum ForceMode
	{
		Impulse = 1,
	}

	// No simulation: each fixed step a body that is not kinematic moves by its velocity on its free axes.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public bool isKinematic;
		public float drag;

		// An impulse on the unit mass changes the velocity by the force.
		public void AddForce(Vector3 force, ForceMode mode) => velocity += force;

		void FixedUpdate()
		{
			if (isKinematic)
				return;
			Vector3 step = velocity * Time.fixedDeltaTime;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0)
				step.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0)
				step.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0)
				step.z = 0f;
			transform.position += step;
		}
	}

	// Moves its transform (its feet); a downward move stops on the first solid collider below, which makes it grounded.
	public class CharacterController : Collider
	{
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }

		public void Move(Vector3 motion)
		{
			Vector3 from = transform.position, to = from + motion;
			isGrounded = false;
			if (motion.y <= 0f && Physics.Cast(new Vector3(to.x, from.y + 0.3f, to.z), Vector3.down, out RaycastHit hit, 0.3f - motion.y, ~0, gameObject))
			{
				to.y = hit.point.y;
				isGrounded = true;
			}
			transform.position = to;
			velocity = Time.deltaTime > 0f ? (to - from) / Time.deltaTime : Vector3.zero;
		}
	}

	public class Collision
	{
		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;

		public Collision(GameObject other) { gameObject = other; }
	}
}

// A stand-in for the engine's physics queries, not the engine: rays and casts are tested against the
// axis-aligned world bounds of the enabled colliders on active scene objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider == null ? null : collider.transform;
	}

	public struct LayerMask
	{
		public int value;

		/// <summary>
		/// Holds only the built-in layer names, so a name given to a user layer in the project
		/// gives -1 here, unlike Unity.
		/// </summary>
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> {
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };

		public static int NameToLayer(string layerName)
		{
			int layer;
			return layerName != null && layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
			int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			RaycastHit[] hits = Cast(origin, Vector3.zero, direction, maxDistance, layerMask, queryTriggerInteraction);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers,
			QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask, queryTriggerInteraction);
		}

		public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation,
			float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{
			// The orientation argument is ignored, so the box is swept axis-aligned, unlike Unity,
			// which turns the box by it.
			return Cast(center, halfExtents, direction, maxDistance, layerMask, queryTriggerInteraction);
		}

		public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance,
			int layerMask, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			Vector3 d = point2 - point1;
			// The capsule is swept as the axis-aligned box that encloses it, so its corners reach
			// farther than Unity's rounded capsule.
			Vector3 half = new Vector3(Mathf.Abs(d.x) * 0.5f + radius, Mathf.Abs(d.y) * 0.5f + radius, Mathf.Abs(d.z) * 0.5f + radius);
			return Cast((point1 + point2) * 0.5f, half, direction, maxDistance, layerMask, queryTriggerInteraction);
		}

		// sweeps a box of half extents `half` (zero: a ray) from o along dir; hits sorted by distance. A ray
		// that starts inside a collider does not hit it; a box overlapping one at the start hits it at 0.
		static RaycastHit[] Cast(Vector3 o, Vector3 half, Vector3 dir, float maxDistance, int layerMask, QueryTriggerInteraction q)
		{
			dir = dir.normalized;
			bool ray = half == Vector3.zero;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && q == QueryTriggerInteraction.Ignore)) continue;
				Bounds b = c.bounds;
				Vector3 lo = b.min - half, hi = b.max + half;
				float t0 = 0f, t1 = maxDistance;
				if (!Slab(o.x, dir.x, lo.x, hi.x, ref t0, ref t1) || !Slab(o.y, dir.y, lo.y, hi.y, ref t0, ref t1)
					|| !Slab(o.z, dir.z, lo.z, hi.z, ref t0, ref t1) || (ray && t0 == 0f)) continue;
				hits.Add(new RaycastHit { collider = c, point = o + dir * t0, distance = t0 });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		static bool Slab(float o, float d, float lo, float hi, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1e-8f) return o >= lo && o <= hi;
			float a = (lo - o) / d, b = (hi - o) / d;
			t0 = Math.Max(t0, Math.Min(a, b));
			t1 = Math.Min(t1, Math.Max(a, b));
			return t0 <= t1;
		}
	}
}

// Stand-in for the Unity engine (nothing is drawn): sphere colliders, rigidbodies, raycasts and trigger events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody
		{
			get { for (var t = transform; t != null; t = t.par) { var r = t.go.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		public Vector3 center { get; set; }
		internal Vector3 worldCenter => transform.TransformPoint(center);
		internal float worldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
	}

	/// <summary>
	/// Only the two flags are held: nothing here moves a body, whereas Unity simulates gravity and
	/// velocity for a body that is not kinematic.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool freezeRotation { get; set; }
		public bool isKinematic { get; set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		static readonly bool[,] ignored = new bool[32, 32];
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) =>
			ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default;
			bool found = false;
			foreach (var s in Spheres())
			{
				if ((layerMask & (1 << s.go.layer)) == 0) continue;
				var oc = ray.origin - s.worldCenter;
				float r = s.worldRadius, b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - r * r, disc = b * b - c;
				if (c < 0 || disc < 0) continue;
				float t = -b - (float)Math.Sqrt(disc);
				if (t < 0 || t > distance) continue;
				distance = t;
				found = true;
				hitInfo = new RaycastHit { collider = s, point = ray.GetPoint(t), distance = t };
			}
			return found;
		}

		static List<SphereCollider> Spheres() =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<SphereCollider>()).Where(s => s.enabled).ToList();

		internal static void Reset() { Array.Clear(ignored, 0, ignored.Length); touching.Clear(); }

		// One step of trigger events between overlapping spheres: Enter the first frame, Stay the next ones.
		internal static void Triggers()
		{
			var all = Spheres();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					SphereCollider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || a.go == b.go || ignored[a.go.layer, b.go.layer]) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra == null && rb == null || ra == rb) continue;
					if ((a.worldCenter - b.worldCenter).magnitude >= a.worldRadius + b.worldRadius) continue;
					var msg = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
					now.Add((a, b));
					Send(a, ra, b, msg);
					Send(b, rb, a, msg);
				}
			// Pairs that stop overlapping are just dropped from touching, and no OnTriggerExit is
			// sent, unlike Unity.
			touching = now;
		}

		static void Send(Collider self, Rigidbody body, Collider other, string msg)
		{
			if (!self || !other || !self.go.activeInHierarchy) return;
			self.go.SendMessage(msg, other);
			if (body != null && body.go != self.go) body.go.SendMessage(msg, other);
		}
	}
}

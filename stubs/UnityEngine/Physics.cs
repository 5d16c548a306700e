// Stand-in for the engine's physics: every collider is an axis-aligned box (its bounds); raycasts
// find the nearest solid box; a CharacterController stands on the top of a solid box below it, and
// one that overlaps a trigger sends OnTriggerEnter/Stay/Exit to both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center, size = Vector3.one;

		/// <summary>
		/// The world box: minimum and maximum corners, scaled but not rotated.
		/// </summary>
		internal virtual void GetBox(out Vector3 min, out Vector3 max) { Box(center, size, out min, out max); }

		protected void Box(Vector3 localCenter, Vector3 localSize, out Vector3 min, out Vector3 max)
		{
			Vector3 s = Vector3.Scale(localSize, transform.lossyScale) / 2, c = transform.TransformPoint(localCenter);
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			min = c - s;
			max = c + s;
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;

		internal override void GetBox(out Vector3 min, out Vector3 max)
		{
			if (sharedMesh == null) { base.GetBox(out min, out max); return; }
			Box((sharedMesh.m_min + sharedMesh.m_max) / 2, sharedMesh.m_max - sharedMesh.m_min, out min, out max);
		}
	}

	public class CharacterController : Collider
	{
		public float height = 2, radius = 0.5f;
		public bool isGrounded { get; private set; }

		internal override void GetBox(out Vector3 min, out Vector3 max) { Box(center, new Vector3(radius * 2, height, radius * 2), out min, out max); }

		/// <summary>
		/// Moves by motion; a downward or level move stops on the highest solid top it reaches,
		/// and only then is the controller grounded.
		/// </summary>
		public void Move(Vector3 motion)
		{
			Vector3 min, max;
			GetBox(out min, out max);
			float bottom = min.y, newBottom = bottom + motion.y, top = float.NegativeInfinity;
			isGrounded = false;
			if (motion.y <= 0)
				foreach (var c in Physics.Solids().Where(c => c != this))
				{
					Vector3 cMin, cMax;
					c.GetBox(out cMin, out cMax);
					bool over = min.x + motion.x < cMax.x && max.x + motion.x > cMin.x && min.z + motion.z < cMax.z && max.z + motion.z > cMin.z;
					if (over && cMax.y <= bottom + 1e-3f && cMax.y >= newBottom - 1e-3f) top = Math.Max(top, cMax.y);
				}
			if (top > float.NegativeInfinity) { motion.y = top - bottom; isGrounded = true; }
			transform.position += motion;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public struct LayerMask
	{
		/// <summary>
		/// The project's layers: the engine's built-in ones and the game's Environment.
		/// </summary>
		static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Environment" };
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(s_names, layerName); }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<Tuple<Collider, Collider>> s_contacts = new HashSet<Tuple<Collider, Collider>>();

		internal static IEnumerable<Collider> Solids() { return Host.Components().OfType<Collider>().Where(c => !c.isTrigger); }

		/// <summary>
		/// The nearest solid box on the layers of layerMask that the ray enters within maxDistance;
		/// a box around the origin is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			direction = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			foreach (var c in Solids().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
			{
				Vector3 min, max;
				c.GetBox(out min, out max);
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = 0;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) far = -1; continue; }
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); axis = i; }
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near < 0 || near > far || near > maxDistance || near >= hitInfo.distance) continue;
				var n = new float[3];
				n[axis] = -Math.Sign(d[axis]);
				hitInfo = new RaycastHit { point = origin + direction * near, normal = new Vector3(n[0], n[1], n[2]), distance = near, collider = c };
			}
			return hitInfo.collider != null;
		}

		internal static void UpdateTriggers()
		{
			var all = Host.Components().OfType<Collider>().ToList();
			var now = new HashSet<Tuple<Collider, Collider>>();
			foreach (var cc in all.OfType<CharacterController>())
				foreach (var t in all.Where(t => t.isTrigger))
				{
					Vector3 aMin, aMax, bMin, bMax;
					cc.GetBox(out aMin, out aMax);
					t.GetBox(out bMin, out bMax);
					if (aMin.x < bMax.x && aMax.x > bMin.x && aMin.y < bMax.y && aMax.y > bMin.y && aMin.z < bMax.z && aMax.z > bMin.z)
						now.Add(Tuple.Create((Collider)cc, t));
				}
			foreach (var pair in now) Notify(pair, s_contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in s_contacts.Where(p => !now.Contains(p) && p.Item1 && p.Item2)) Notify(pair, "OnTriggerExit");
			s_contacts = now;
		}

		static void Notify(Tuple<Collider, Collider> pair, string message)
		{
			pair.Item2.gameObject.SendMessage(message, pair.Item1);
			pair.Item1.gameObject.SendMessage(message, pair.Item2);
		}
	}
}

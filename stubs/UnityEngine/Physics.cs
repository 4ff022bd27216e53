// Stand-in for Unity's physics, plain: rigidbodies integrate forces and drag with no gravity and
// no collision response; box colliders overlap to send trigger and collision messages; raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public float mass = 1f, drag;
		public Vector3 velocity, centerOfMass;
		public bool isKinematic, useGravity = true;
		Vector3 force, velocityChange;

		/// <summary>
		/// Only VelocityChange is kept apart in this stub; Acceleration and Impulse are handled
		/// like Force, divided by mass and scaled by the step, whereas Unity ignores mass for
		/// Acceleration and applies an Impulse in full at once.
		/// </summary>
		public void AddForce(Vector3 f, ForceMode mode)
		{
			if (mode == ForceMode.VelocityChange) velocityChange += f;
			else force += f;
		}

		internal void Integrate(float dt)
		{
			if (isKinematic) { force = velocityChange = Vector3.zero; return; }
			// Gravity is never added here, even with useGravity left true, unlike Unity, which
			// pulls such bodies down each step.
			velocity += force / mass * dt + velocityChange;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			force = velocityChange = Vector3.zero;
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger, enabled = true;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r) return r; }
				return null;
			}
		}
		internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		// The world box around the collider's eight corners.
		internal override bool Box(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue); max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 c = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 w = transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, c);
				for (int k = 0; k < 3; k++) { min[k] = Math.Min(min[k], w[k]); max[k] = Math.Max(max[k], w[k]); }
			}
			return true;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public Transform transform { get { Rigidbody r = collider.attachedRigidbody; return r ? r.transform : collider.transform; } }
		public GameObject gameObject { get { return transform.gameObject; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public static class Physics
	{
		static readonly Dictionary<Tuple<Collider, Collider>, bool> touching = new Dictionary<Tuple<Collider, Collider>, bool>();

		static Collider[] Live() { return Engine.All<Collider>().Where(c => c.enabled).ToArray(); }

		internal static void Step(float dt)
		{
			foreach (Rigidbody r in Engine.All<Rigidbody>()) r.Integrate(dt);
			Collider[] cs = Live();
			var boxes = new Vector3[cs.Length, 2];
			for (int i = 0; i < cs.Length; i++) cs[i].Box(out boxes[i, 0], out boxes[i, 1]);
			var now = new Dictionary<Tuple<Collider, Collider>, bool>();
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length; j++)
				{
					if (cs[i].attachedRigidbody != null && cs[i].attachedRigidbody == cs[j].attachedRigidbody) continue;
					int axis = -1; float least = float.MaxValue;
					for (int k = 0; k < 3; k++)
					{
						float o = Math.Min(boxes[i, 1][k], boxes[j, 1][k]) - Math.Max(boxes[i, 0][k], boxes[j, 0][k]);
						if (o < 0) { axis = -2; break; }
						if (o < least) { least = o; axis = k; }
					}
					if (axis < 0) continue;
					var key = Tuple.Create(cs[i], cs[j]);
					now[key] = true;
					bool trigger = cs[i].isTrigger || cs[j].isTrigger;
					bool stay = touching.ContainsKey(key);
					if (trigger) { if (!stay) { Send(cs[i], "OnTriggerEnter", cs[j]); Send(cs[j], "OnTriggerEnter", cs[i]); } continue; }
					Vector3 point = Vector3.zero;
					for (int k = 0; k < 3; k++) point[k] = (Math.Max(boxes[i, 0][k], boxes[j, 0][k]) + Math.Min(boxes[i, 1][k], boxes[j, 1][k])) / 2f;
					Vector3 n = Vector3.zero;
					n[axis] = (boxes[i, 0][axis] + boxes[i, 1][axis]) >= (boxes[j, 0][axis] + boxes[j, 1][axis]) ? 1f : -1f;
					string msg = stay ? "OnCollisionStay" : "OnCollisionEnter";
					Send(cs[i], msg, new Collision { collider = cs[j], contacts = new[] { new ContactPoint { point = point, normal = n } } });
					Send(cs[j], msg, new Collision { collider = cs[i], contacts = new[] { new ContactPoint { point = point, normal = -n } } });
				}
			foreach (var key in touching.Keys.ToArray())
			{
				if (now.ContainsKey(key)) continue;
				Collider a = key.Item1, b = key.Item2;
				if (Touchable(a) && Touchable(b))
				{
					bool trigger = a.isTrigger || b.isTrigger;
					Send(a, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger ? (object)b : new Collision { collider = b, contacts = new ContactPoint[0] });
					Send(b, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger ? (object)a : new Collision { collider = a, contacts = new ContactPoint[0] });
				}
			}
			touching.Clear();
			foreach (var key in now.Keys) if (Touchable(key.Item1) && Touchable(key.Item2)) touching[key] = true;
		}

		// A collider switched off in a message loses its contacts, so switched on again it enters anew.
		static bool Touchable(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

		// To the collider's object, and to its rigidbody's when that is another one.
		static void Send(Collider c, string msg, object arg)
		{
			if (!c || !c.gameObject.activeInHierarchy) return;
			Engine.Send(c.gameObject, msg, arg);
			Rigidbody r = c.attachedRigidbody;
			if (r && r.gameObject != c.gameObject) Engine.Send(r.gameObject, msg, arg);
		}

		public const int IgnoreRaycastLayer = 2;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Live())
			{
				if (c.gameObject.layer == IgnoreRaycastLayer) continue;
				Vector3 min, max;
				c.Box(out min, out max);
				bool inside = true;
				float t0 = 0f, t1 = float.MaxValue;
				for (int k = 0; k < 3; k++)
				{
					if (origin[k] < min[k] || origin[k] > max[k]) inside = false;
					if (Math.Abs(d[k]) < 1e-6f) { if (origin[k] < min[k] || origin[k] > max[k]) { t0 = float.MaxValue; break; } continue; }
					float a = (min[k] - origin[k]) / d[k], b = (max[k] - origin[k]) / d[k];
					t0 = Math.Max(t0, Math.Min(a, b)); t1 = Math.Min(t1, Math.Max(a, b));
				}
				if (inside || t0 > t1 || t0 > best) continue;
				best = t0;
				hit = new RaycastHit { collider = c, distance = t0, point = origin + d * t0 };
			}
			return hit.collider != null;
		}
	}
}

// Stand-in for the Unity engine (not Unity's code): simplified physics. Colliders give world bounds and are hit by
// rays; each fixed step moves rigidbodies by their velocity and sends trigger and collision messages for overlapping
// bounds. There is no solver: nothing is pushed apart.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		int m_Mask;

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m = new LayerMask(); m.m_Mask = intVal; return m; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
	}

	public class Collider : Component
	{
		internal bool m_Enabled = true;
		public bool isTrigger;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public Rigidbody attachedRigidbody
		{
			get { return GetComponentInParent<Rigidbody>(); }
		}

		/// <summary>The collider's shape in its own space, as a box (centre and size); a sphere keeps its own test.</summary>
		internal virtual Bounds LocalBox
		{
			get { return new Bounds(Vector3.zero, Vector3.one); }
		}

		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBox;
				Vector3 min = local.min, max = local.max;
				Bounds world = new Bounds(transform.TransformPoint(min), Vector3.zero);
				for (int i = 1; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z);
					world.Encapsulate(transform.TransformPoint(corner));
				}
				return world;
			}
		}

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Bounds b = bounds;
			return Vector3.Max(b.min, Vector3.Min(b.max, position));
		}

		/// <summary>Ray against the collider's box in local space; a ray starting inside does not hit, as in Unity.</summary>
		internal virtual bool Intersect(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(ray.origin);
			Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
			Bounds box = LocalBox;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			int axis = -1;
			float sign = 0.0f;
			for (int i = 0; i < 3; i++)
			{
				float min = box.min[i], max = box.max[i];
				if (Mathf.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min || o[i] > max)
						return false;
					continue;
				}
				float t1 = (min - o[i]) / d[i], t2 = (max - o[i]) / d[i];
				float s = -1.0f;
				if (t1 > t2)
				{
					float tmp = t1; t1 = t2; t2 = tmp;
					s = 1.0f;
				}
				if (t1 > tMin)
				{
					tMin = t1;
					axis = i;
					sign = s;
				}
				tMax = Mathf.Min(tMax, t2);
			}
			if (axis < 0 || tMin > tMax || tMin < 0.0f || tMin > maxDistance)
				return false;
			Vector3 localNormal = Vector3.zero;
			localNormal[axis] = sign;
			hit = new RaycastHit
			{
				point = ray.origin + ray.direction * tMin,
				normal = t.TransformDirection(localNormal).normalized,
				distance = tMin,
				collider = this
			};
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds LocalBox
		{
			get { return new Bounds(center, size); }
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Bounds LocalBox
		{
			get { return new Bounds(center, Vector3.one * radius * 2.0f); }
		}

		internal override bool Intersect(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 scale = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
			Vector3 c = transform.TransformPoint(center);
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction);
			float q = oc.sqrMagnitude - r * r;
			if (q < 0.0f)
				return false;
			float disc = b * b - q;
			if (disc < 0.0f)
				return false;
			float dist = -b - Mathf.Sqrt(disc);
			if (dist < 0.0f || dist > maxDistance)
				return false;
			Vector3 p = ray.origin + ray.direction * dist;
			hit = new RaycastHit { point = p, normal = (p - c).normalized, distance = dist, collider = this };
			return true;
		}
	}

	/// <summary>
	/// This class keeps the base box ray test, so rays meet the capsule's bounding box; Unity tests
	/// the rounded capsule, so rays near its ends can hit here and miss in Unity.
	/// </summary>
	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2.0f;
		public int direction = 1;

		internal override Bounds LocalBox
		{
			get
			{
				Vector3 size = Vector3.one * radius * 2.0f;
				size[direction] = Mathf.Max(height, radius * 2.0f);
				return new Bounds(center, size);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1.0f;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;

		/// <summary>
		/// The velocity changes at once in this stub; Unity applies added forces during the next
		/// physics step, so reading velocity right after the call shows no change there.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
				return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}

		/// <summary>
		/// The position is ignored, so no torque results; Unity also turns the body when the force
		/// is off its centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			AddForce(force, mode);
		}

		/// <summary>
		/// The transform moves at once in this stub; Unity moves the body during the next physics
		/// step.
		/// </summary>
		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}

		internal void Simulate(float dt)
		{
			if (isKinematic)
				return;
			if (useGravity)
				velocity += Physics.gravity * dt;
			if (drag > 0.0f)
				velocity *= 1.0f / (1.0f + drag * dt);
			if (velocity != Vector3.zero)
				transform.position += velocity * dt;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0.0f, -9.81f, 0.0f);
		public const int DefaultRaycastLayers = ~(1 << 2);

		static readonly Dictionary<long, bool> s_Contacts = new Dictionary<long, bool>();
		static readonly Dictionary<long, Collider[]> s_Pairs = new Dictionary<long, Collider[]>();

		static List<Collider> ActiveColliders()
		{
			List<Collider> list = Engine.LiveComponents<Collider>();
			list.RemoveAll(c => !c.m_Enabled);
			return list;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		/// <summary>Every collider on the ray within distance and mask, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			ray = new Ray(ray.origin, ray.direction);
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in ActiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				RaycastHit hit;
				if (c.Intersect(ray, distance, out hit))
					hits.Add(hit);
			}
			// This stub sorts hits nearest first; Unity's RaycastAll gives no order.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 d = end - start;
			return Raycast(new Ray(start, d), out hitInfo, d.magnitude, layerMask);
		}

		static long PairKey(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		static void Send(Collider self, Collider other, string message, bool trigger)
		{
			object arg = other;
			if (!trigger)
			{
				// A single contact comes from the two bounding boxes; Unity reports the contact
				// points the physics engine finds.
				Vector3 point = other.ClosestPointOnBounds(self.bounds.center);
				Vector3 normal = (self.bounds.center - point).normalized;
				Rigidbody a = self.attachedRigidbody, b = other.attachedRigidbody;
				arg = new Collision
				{
					collider = other,
					contacts = new[] { new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other } },
					relativeVelocity = (b == null ? Vector3.zero : b.velocity) - (a == null ? Vector3.zero : a.velocity)
				};
			}
			GameObject go = self.gameObject;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != go)
				body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>One fixed step: rigidbodies move, then overlapping colliders get Enter/Stay/Exit.</summary>
		internal static void Simulate(float dt)
		{
			foreach (Rigidbody body in Engine.LiveComponents<Rigidbody>())
				body.Simulate(dt);
			List<Collider> colliders = ActiveColliders();
			Bounds[] bounds = new Bounds[colliders.Count];
			for (int i = 0; i < colliders.Count; i++)
				bounds[i] = colliders[i].bounds;
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<string, Collider[]>> events = new List<KeyValuePair<string, Collider[]>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Only pairs on one GameObject are skipped, so child colliders under one
					// Rigidbody can touch each other here; Unity ignores pairs that share a
					// Rigidbody.
					if (a.gameObject == b.gameObject || !bounds[i].Intersects(bounds[j]))
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					// Trigger pairs need no Rigidbody here, and any Rigidbody, kinematic or not,
					// makes a collision pair; Unity sends trigger messages only with a Rigidbody
					// on one side and collision messages only with a non-kinematic one.
					if (!trigger && a.attachedRigidbody == null && b.attachedRigidbody == null)
						continue;
					long key = PairKey(a, b);
					now.Add(key);
					bool known = s_Contacts.ContainsKey(key);
					s_Contacts[key] = trigger;
					s_Pairs[key] = new[] { a, b };
					string stage = known ? "Stay" : "Enter";
					events.Add(new KeyValuePair<string, Collider[]>((trigger ? "OnTrigger" : "OnCollision") + stage, new[] { a, b }));
				}
			}
			foreach (long key in new List<long>(s_Contacts.Keys))
			{
				if (now.Contains(key))
					continue;
				bool trigger = s_Contacts[key];
				Collider[] pair = s_Pairs[key];
				s_Contacts.Remove(key);
				s_Pairs.Remove(key);
				if (pair[0] != null && pair[1] != null && pair[0].m_Enabled && pair[1].m_Enabled
					&& pair[0].gameObject.activeInHierarchy && pair[1].gameObject.activeInHierarchy)
					events.Add(new KeyValuePair<string, Collider[]>(trigger ? "OnTriggerExit" : "OnCollisionExit", pair));
			}
			foreach (KeyValuePair<string, Collider[]> e in events)
			{
				bool trigger = e.Key.StartsWith("OnTrigger");
				Collider a = e.Value[0], b = e.Value[1];
				if (a == null || b == null)
					continue;
				Send(a, b, e.Key, trigger);
				if (a != null && b != null)
					Send(b, a, e.Key, trigger);
			}
		}

		internal static void Reset()
		{
			s_Contacts.Clear();
			s_Pairs.Clear();
		}
	}
}

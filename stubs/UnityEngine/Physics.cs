// Stand-in for the Unity engine: plain physics with axis-aligned boxes. Character controllers and
// rigidbodies stop at solid boxes, triggers report enter, stay and exit, and rays find the nearest box.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity physics with world-aligned boxes: Sweep moves a controller or rigidbody axis
	/// by axis up to solid boxes, Step applies gravity and drag and reports collisions, Triggers
	/// compares overlapping pairs with the previous step's, and Raycast tests rays against the
	/// boxes.
	/// </summary>
	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask(int value)
		{
			LayerMask mask;
			mask.value = value;
			return mask;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint(float distance)
		{
			return origin + direction * distance;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;

		public Transform transform
		{
			get { return collider ? collider.transform : null; }
		}
	}

	public struct Bounds
	{
		public Vector3 min;
		public Vector3 max;

		public Bounds(Vector3 min, Vector3 max)
		{
			this.min = min;
			this.max = max;
		}

		// Boxes that only touch do not overlap.
		public bool Intersects(Bounds other)
		{
			const float e = 0.0001f;
			// Unity's Bounds.Intersects counts touching boxes as intersecting; here they must
			// overlap by more than a small margin on every axis.
			return min.x < other.max.x - e && max.x > other.min.x + e && min.y < other.max.y - e && max.y > other.min.y + e && min.z < other.max.z - e && max.z > other.min.z + e;
		}

		internal Bounds Moved(Vector3 by)
		{
			return new Bounds(min + by, max + by);
		}
	}

	[System.Flags]
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4,
		CollidedAbove = 2
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body)
					{
						return body;
					}
				}
				return null;
			}
		}

		// The rigidbody or controller that moves this collider, on itself or a parent.
		internal Component Mover()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Component mover = (Component)t.GetComponent<Rigidbody>() ?? t.GetComponent<CharacterController>();
				if (mover)
				{
					return mover;
				}
			}
			return null;
		}

		protected virtual Vector3 LocalCenter()
		{
			return Vector3.zero;
		}

		protected virtual Vector3 LocalSize()
		{
			return Vector3.zero;
		}

		public Bounds bounds
		{
			get
			{
				// Unity collides real spheres and capsules; here every collider is the
				// world-aligned box around its rotated shape, so corners collide where Unity's
				// shapes would not.
				Vector3 c = LocalCenter();
				Vector3 h = LocalSize() * 0.5f;
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
				Vector3 max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
					min = Vector3.Min(min, corner);
					max = Vector3.Max(max, corner);
				}
				return new Bounds(min, max);
			}
		}

		internal bool Live()
		{
			return enabled && !isDestroyed && Engine.IsLive(gameObject);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		protected override Vector3 LocalCenter()
		{
			return center;
		}

		protected override Vector3 LocalSize()
		{
			return size;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		protected override Vector3 LocalCenter()
		{
			return center;
		}

		protected override Vector3 LocalSize()
		{
			return Vector3.one * (2 * radius);
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 normal;
		public Vector3 moveDirection;

		public GameObject gameObject
		{
			get { return collider.gameObject; }
		}
	}

	public class Collision
	{
		public Collider collider;

		public GameObject gameObject
		{
			get { return collider.gameObject; }
		}
	}

	public class CharacterController : Collider
	{
		public float height = 2;
		public float radius = 0.5f;
		public Vector3 center = Vector3.zero;
		public bool detectCollisions = true;
		public CollisionFlags collisionFlags;
		public Vector3 velocity;

		public bool isGrounded
		{
			get { return (collisionFlags & CollisionFlags.Below) != 0; }
		}

		protected override Vector3 LocalCenter()
		{
			return center;
		}

		protected override Vector3 LocalSize()
		{
			return new Vector3(2 * radius, Mathf.Max(height, 2 * radius), 2 * radius);
		}

		// Moves by the motion, axis by axis, stopping at solid boxes; each hit is reported.
		public CollisionFlags Move(Vector3 motion)
		{
			List<Physics.Hit> hits = new List<Physics.Hit>();
			Vector3 start = transform.position;
			collisionFlags = Physics.Sweep(this, motion, hits);
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			foreach (Physics.Hit h in hits)
			{
				ControllerColliderHit hit = new ControllerColliderHit();
				hit.collider = h.other;
				hit.normal = h.normal;
				hit.moveDirection = motion.normalized;
				Engine.Send(gameObject, "OnControllerColliderHit", hit, true, SendMessageOptions.DontRequireReceiver, false);
			}
			return collisionFlags;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public float drag;
		internal readonly HashSet<Collider> touching = new HashSet<Collider>();

		/// <summary>
		/// Does nothing here; in Unity it wakes a sleeping body, but Step moves each non-kinematic
		/// body every time.
		/// </summary>
		public void WakeUp()
		{
		}

		// Pushes away from the point as a force over one step, less with distance when a radius is given.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			float falloff = explosionRadius > 0 ? Mathf.Clamp01(1 - away.magnitude / explosionRadius) : 1;
			// Mass is not used, so the change is as if the mass were 1.
			velocity += away.normalized * explosionForce * falloff * Time.fixedDeltaTime;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~4;
		static readonly HashSet<KeyValuePair<Collider, Collider>> ignored = new HashSet<KeyValuePair<Collider, Collider>>();
		static HashSet<KeyValuePair<Collider, Collider>> triggerPairs = new HashSet<KeyValuePair<Collider, Collider>>();

		internal struct Hit
		{
			public Collider other;
			public Vector3 normal;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			IgnoreCollision(collider1, collider2, true);
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if (ignore)
			{
				ignored.Add(new KeyValuePair<Collider, Collider>(collider1, collider2));
				ignored.Add(new KeyValuePair<Collider, Collider>(collider2, collider1));
			}
			else
			{
				ignored.Remove(new KeyValuePair<Collider, Collider>(collider1, collider2));
				ignored.Remove(new KeyValuePair<Collider, Collider>(collider2, collider1));
			}
		}

		static List<Collider> LiveColliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				if (((Collider)o).Live())
				{
					found.Add((Collider)o);
				}
			}
			return found;
		}

		// Solid boxes that block a mover: not triggers, not a controller for a controller, not in the mover's own tree.
		static bool Blocks(Collider mover, Collider other)
		{
			// In Unity controllers collide with each other while detectCollisions is on; here one
			// controller never blocks another.
			return other != mover && !other.isTrigger && !(other is CharacterController && mover is CharacterController) && !other.transform.IsChildOf(mover.transform.root) && !ignored.Contains(new KeyValuePair<Collider, Collider>(mover, other));
		}

		// Moves a collider's object by the motion, x then y then z, stopping at the first solid box on each axis.
		internal static CollisionFlags Sweep(Collider mover, Vector3 motion, List<Hit> hits)
		{
			CollisionFlags flags = CollisionFlags.None;
			List<Collider> solids = LiveColliders().FindAll(c => Blocks(mover, c));
			// Solids do not move during the sweep, so their boxes are worked out once.
			List<Bounds> solidBoxes = solids.ConvertAll(c => c.bounds);
			for (int axis = 0; axis < 3; axis++)
			{
				float amount = motion[axis];
				if (amount == 0)
				{
					continue;
				}
				Bounds box = mover.bounds;
				Vector3 step = Vector3.zero;
				step[axis] = amount;
				Bounds moved = box.Moved(step);
				Collider blocker = null;
				for (int i = 0; i < solids.Count; i++)
				{
					Collider other = solids[i];
					Bounds b = solidBoxes[i];
					if (!moved.Intersects(b) || box.Intersects(b))
					{
						continue;
					}
					float allowed = amount > 0 ? b.min[axis] - box.max[axis] : b.max[axis] - box.min[axis];
					if (Mathf.Abs(allowed) < Mathf.Abs(amount) || (amount > 0) != (allowed > 0))
					{
						amount = (amount > 0) == (allowed > 0) ? allowed : 0;
						blocker = other;
					}
				}
				Vector3 applied = Vector3.zero;
				applied[axis] = amount;
				mover.transform.position += applied;
				if (blocker != null)
				{
					Vector3 normal = Vector3.zero;
					normal[axis] = motion[axis] > 0 ? -1 : 1;
					hits.Add(new Hit { other = blocker, normal = normal });
					flags |= axis == 1 ? (motion.y > 0 ? CollisionFlags.Above : CollisionFlags.Below) : CollisionFlags.Sides;
				}
			}
			return flags;
		}

		// One physics step: rigidbodies fall and move, collisions and triggers are reported.
		internal static void Step()
		{
			float dt = Time.fixedDeltaTime * Time.timeScale;
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				Rigidbody body = (Rigidbody)o;
				Collider own = body.GetComponent<Collider>();
				if (body.isKinematic || body.isDestroyed)
				{
					continue;
				}
				body.velocity += gravity * dt;
				body.velocity *= Mathf.Clamp01(1 - body.drag * dt);
				if (own == null || !own.Live() || own.isTrigger)
				{
					body.transform.position += body.velocity * dt;
					continue;
				}
				List<Hit> hits = new List<Hit>();
				Sweep(own, body.velocity * dt, hits);
				HashSet<Collider> now = new HashSet<Collider>();
				foreach (Hit h in hits)
				{
					Vector3 v = body.velocity;
					for (int axis = 0; axis < 3; axis++)
					{
						if (h.normal[axis] != 0)
						{
							v[axis] = 0;
						}
					}
					body.velocity = v;
					now.Add(h.other);
				}
				foreach (Collider other in now)
				{
					string message = body.touching.Contains(other) ? "OnCollisionStay" : "OnCollisionEnter";
					Report(own, other, message, true);
				}
				// OnCollisionExit is never sent here, unlike Unity.
				body.touching.Clear();
				body.touching.UnionWith(now);
			}
			Triggers();
		}

		static void Report(Collider a, Collider b, string message, bool collision)
		{
			Deliver(a, b, message, collision);
			Deliver(b, a, message, collision);
		}

		// A message goes to the collider's object, and to the object of the body that moves it.
		static void Deliver(Collider to, Collider other, string message, bool collision)
		{
			object value = other;
			if (collision)
			{
				Collision c = new Collision();
				c.collider = other;
				value = c;
			}
			if (!to || !other)
			{
				return;
			}
			Engine.Send(to.gameObject, message, value, true, SendMessageOptions.DontRequireReceiver, false);
			Rigidbody body = to.attachedRigidbody;
			if (body && body.gameObject != to.gameObject)
			{
				Engine.Send(body.gameObject, message, value, true, SendMessageOptions.DontRequireReceiver, false);
			}
		}

		// A pair overlaps when one is a trigger and one is moved by a rigidbody or a controller.
		static void Triggers()
		{
			List<Collider> all = LiveColliders();
			List<Bounds> boxes = all.ConvertAll(c => c.bounds);
			List<bool> moved = all.ConvertAll(c => c.Mover() != null);
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
			{
				if (!moved[i])
				{
					continue;
				}
				for (int j = 0; j < all.Count; j++)
				{
					if (i == j || !(all[i].isTrigger || all[j].isTrigger) || (moved[j] && j < i))
					{
						continue;
					}
					if (boxes[i].Intersects(boxes[j]) && !ignored.Contains(new KeyValuePair<Collider, Collider>(all[i], all[j])))
					{
						now.Add(new KeyValuePair<Collider, Collider>(all[i], all[j]));
					}
				}
			}
			HashSet<KeyValuePair<Collider, Collider>> before = triggerPairs;
			triggerPairs = now;
			foreach (KeyValuePair<Collider, Collider> pair in now)
			{
				bool stays = before.Contains(pair) || before.Contains(new KeyValuePair<Collider, Collider>(pair.Value, pair.Key));
				Report(pair.Key, pair.Value, stays ? "OnTriggerStay" : "OnTriggerEnter", false);
			}
			foreach (KeyValuePair<Collider, Collider> pair in before)
			{
				if (!now.Contains(pair) && !now.Contains(new KeyValuePair<Collider, Collider>(pair.Value, pair.Key)) && pair.Key.Live() && pair.Value.Live())
				{
					Report(pair.Key, pair.Value, "OnTriggerExit", false);
				}
			}
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
		}

		// The nearest box along the ray, among the layers of the mask.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = distance;
			bool found = false;
			foreach (Collider c in LiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
				{
					continue;
				}
				Bounds b = c.bounds;
				float enter = 0;
				float exit = Mathf.Infinity;
				bool misses = false;
				for (int axis = 0; axis < 3 && !misses; axis++)
				{
					float o = ray.origin[axis];
					float d = ray.direction[axis];
					if (Mathf.Abs(d) < 1e-8f)
					{
						misses = o < b.min[axis] || o > b.max[axis];
						continue;
					}
					float t1 = (b.min[axis] - o) / d;
					float t2 = (b.max[axis] - o) / d;
					if (t1 > t2)
					{
						float swap = t1;
						t1 = t2;
						t2 = swap;
					}
					enter = Mathf.Max(enter, t1);
					exit = Mathf.Min(exit, t2);
					misses = enter > exit;
				}
				// A ray starting inside a box hits it at distance 0 here; Unity does not detect
				// colliders that contain the ray's origin.
				if (!misses && enter <= nearest)
				{
					nearest = enter;
					found = true;
					hitInfo.collider = c;
					hitInfo.point = ray.GetPoint(enter);
				}
			}
			return found;
		}
	}
}

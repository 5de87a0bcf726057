// Stand-in of Unity's physics on axis-aligned boxes (rotation and scale ignored), and of Camera's
// screen rays: only what the game calls. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 min { get { return transform.position + center - size * 0.5f; } }
		internal Vector3 max { get { return transform.position + center + size * 0.5f; } }
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Rigidbody rigidbody { get { return collider.GetComponent<Rigidbody>(); } }
	}

	public static class Physics
	{
		const float Skin = 1e-4f;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>>();

		static bool Frozen(Rigidbody rb, int axis)
		{
			return ((int)rb.constraints & (2 << axis)) != 0;
		}

		// Moves the bodies, sends the messages of pairs that start to overlap, then pushes bodies out of solid boxes.
		internal static void Step()
		{
			float dt = Time.deltaTime;
			List<BoxCollider> boxes = Host.Active<BoxCollider>();
			foreach (Rigidbody rb in Host.Active<Rigidbody>())
			{
				if (rb.isKinematic)
					continue;
				if (rb.useGravity && !Frozen(rb, 1))
					rb.velocity += gravity * dt;
				Vector3 step = rb.velocity * dt;
				for (int i = 0; i < 3; i++)
				{
					if (Frozen(rb, i))
						step[i] = 0;
				}
				rb.transform.position += step;
			}
			HashSet<Tuple<BoxCollider, BoxCollider>> now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					if (a.gameObject != b.gameObject && (a.rigidbody != null || b.rigidbody != null) && Depth(a, b, null) > 0)
						now.Add(Tuple.Create(a, b));
				}
			}
			// Only the Enter messages are sent, unlike Unity, which also sends Stay and Exit
			// messages for triggers and collisions.
			foreach (Tuple<BoxCollider, BoxCollider> pair in now)
			{
				if (!touching.Contains(pair))
					Contact(pair.Item1, pair.Item2);
			}
			touching = now;
			foreach (BoxCollider a in boxes)
			{
				Rigidbody rb = a.rigidbody;
				if (rb == null || rb.isKinematic || a.isTrigger)
					continue;
				foreach (BoxCollider b in boxes)
				{
					if (b.gameObject != a.gameObject && !b.isTrigger)
						PushOut(a, b, rb);
				}
			}
		}

		static void Contact(BoxCollider a, BoxCollider b)
		{
			if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
				return;
			if (a.isTrigger || b.isTrigger)
			{
				Host.SendAll(a.gameObject, "OnTriggerEnter", b);
				Host.SendAll(b.gameObject, "OnTriggerEnter", a);
			}
			else
			{
				Host.SendAll(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
				Host.SendAll(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
			}
		}

		// The smallest overlap over the axes (0 or less when apart); with a body, only its free axes
		// choose, and axis tells which one.
		static float Depth(BoxCollider a, BoxCollider b, Rigidbody body, int[] axis = null)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			float least = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float d = Math.Min(amax[i], bmax[i]) - Math.Max(amin[i], bmin[i]) - Skin;
				if (d <= 0)
					return 0;
				if (d < least && (body == null || !Frozen(body, i)))
				{
					least = d;
					if (axis != null)
						axis[0] = i;
				}
			}
			return least;
		}

		static void PushOut(BoxCollider a, BoxCollider b, Rigidbody rb)
		{
			int[] axis = { -1 };
			float depth = Depth(a, b, rb, axis);
			if (depth <= 0 || axis[0] < 0)
				return;
			int i = axis[0];
			float sign = (a.min[i] + a.max[i]) < (b.min[i] + b.max[i]) ? -1 : 1;
			Vector3 p = a.transform.position;
			p[i] += sign * (depth + Skin);
			a.transform.position = p;
			Vector3 v = rb.velocity;
			if (v[i] * sign < 0)
				v[i] = 0;
			rb.velocity = v;
		}

		// The nearest box that the ray enters within the distance, skipping a box that holds the origin.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (BoxCollider box in Host.Active<BoxCollider>())
			{
				Vector3 min = box.min, max = box.max, o = ray.origin, d = ray.direction;
				if (o.x > min.x && o.x < max.x && o.y > min.y && o.y < max.y && o.z > min.z && o.z < max.z)
					continue;
				float near = 0, far = distance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(d[i]) < 1e-8f)
					{
						if (o[i] < min[i] || o[i] > max[i])
							far = -1;
						continue;
					}
					float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && (!found || near < hitInfo.distance))
				{
					found = true;
					hitInfo.collider = box;
					hitInfo.distance = near;
				}
			}
			return found;
		}
	}

	public class Camera : Component
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		// A perspective camera with a 60 degree vertical view.
		public Ray ScreenPointToRay(Vector3 position)
		{
			// The view is fixed at 60 degrees here, unlike Unity, which takes it from the camera's
			// fieldOfView.
			float tan = (float)Math.Tan(30 * Mathf.Deg2Rad), w = Screen.width, h = Screen.height;
			Vector3 dir = new Vector3((2 * position.x / w - 1) * tan * w / h, (2 * position.y / h - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * dir);
		}
	}
}

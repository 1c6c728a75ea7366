// Stand-in for the Unity engine: colliders as axis-aligned boxes, the character controller and raycasts.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		// A unit box at the object's position, scaled by its lossy scale.
		internal virtual void Box(out Vector3 _min, out Vector3 _max) { Box(Vector3.zero, Vector3.one, out _min, out _max); }
		internal void Box(Vector3 _center, Vector3 _size, out Vector3 _min, out Vector3 _max)
		{
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(_center, s);
			Vector3 h = Vector3.Scale(_size, s) / 2;
			h = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z));
			_min = c - h;
			_max = c + h;
		}
		internal static bool Overlap(Vector3 _amin, Vector3 _amax, Vector3 _bmin, Vector3 _bmax)
		{
			return _amin.x <= _bmax.x && _bmin.x <= _amax.x && _amin.y <= _bmax.y && _bmin.y <= _amax.y && _amin.z <= _bmax.z && _bmin.z <= _amax.z;
		}
		// The enabled colliders of active objects in the scene.
		internal static List<Collider> Live()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject g in GameObject.all)
				if (g.activeInHierarchy)
					foreach (Component c in g.comps)
						if (c is Collider k && k.enabled) list.Add(k);
			return list;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		internal override void Box(out Vector3 _min, out Vector3 _max) { Box(center, size, out _min, out _max); }
	}

	public class Collision { }

	public class ControllerColliderHit
	{
		public CharacterController controller;
		public Collider collider;
		public Vector3 moveDirection;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class CharacterController : Collider
	{
		List<Collider> touching = new List<Collider>();
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2;
		internal override void Box(out Vector3 _min, out Vector3 _max) { Box(center, new Vector3(radius * 2, height, radius * 2), out _min, out _max); }

		// Moves the transform; each collider it newly enters gets OnTriggerEnter (triggers, both sides)
		// or OnControllerColliderHit (solid ones, sent to the controller's object).
		public void Move(Vector3 _motion)
		{
			// The whole motion is applied even into solid colliders; Unity's controller stops or
			// slides against them, and its Move returns CollisionFlags.
			if (!enabled) return;
			transform.position += _motion;
			Vector3 min, max, cmin, cmax;
			List<Collider> now = new List<Collider>();
			foreach (Collider c in Live())
			{
				if (c.gameObject == gameObject) continue;
				Box(out min, out max);
				c.Box(out cmin, out cmax);
				if (!Overlap(min, max, cmin, cmax)) continue;
				now.Add(c);
				// Colliders already touched are skipped, so OnControllerColliderHit comes only on
				// first contact; Unity sends it on every Move that hits the collider, even while
				// contact lasts.
				if (touching.Contains(c)) continue;
				if (c.isTrigger)
				{
					gameObject.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
					if (c) c.gameObject.SendMessage("OnTriggerEnter", this, SendMessageOptions.DontRequireReceiver);
				}
				else gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { controller = this, collider = c, moveDirection = _motion.normalized }, SendMessageOptions.DontRequireReceiver);
				if (!this || !enabled) break;
			}
			touching = now;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		// Against the colliders' boxes; a box that holds the origin is not hit.
		public static bool Raycast(Vector3 _origin, Vector3 _direction, out RaycastHit _hit, float _distance)
		{
			_hit = new RaycastHit();
			Vector3 d = _direction.normalized, min, max;
			float best = _distance;
			foreach (Collider c in Live())
			{
				c.Box(out min, out max);
				float t0 = 0, t1 = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					float o = i == 0 ? _origin.x : i == 1 ? _origin.y : _origin.z, v = i == 0 ? d.x : i == 1 ? d.y : d.z;
					float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
					if (Mathf.Abs(v) < 1e-8f) { if (o < lo || o > hi) t0 = float.MaxValue; continue; }
					float a = (lo - o) / v, b = (hi - o) / v;
					t0 = Mathf.Max(t0, Mathf.Min(a, b));
					t1 = Mathf.Min(t1, Mathf.Max(a, b));
				}
				if (t0 > 0 && t0 <= t1 && t0 <= best) { best = t0; _hit = new RaycastHit { collider = c, point = _origin + d * t0, distance = t0 }; }
			}
			return _hit.collider != null;
		}
		static List<Collider> Live() { return Collider.Live(); }
	}
}

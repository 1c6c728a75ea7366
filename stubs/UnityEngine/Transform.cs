// Stand-in for the Unity engine: Transform, the place of an object and its children (world values through the parent chain).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Holds local position, rotation and scale with parent and child links, deriving world values
	/// up the parent chain; the parent setter re-derives the locals so the world ones stay.
	/// </summary>
	public class Transform : Component, IEnumerable {
		internal Transform parent_;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position, rotation and scale, as Unity does. A child of an
		// object outside the scene (a prefab) leaves the scene with it.
		public Transform parent {
			get { return parent_; }
			set {
				Vector3 _p = position, _s = lossyScale;
				Quaternion _r = rotation;
				if (parent_ != null) parent_.children.Remove(this);
				parent_ = value;
				if (value != null) {
					value.children.Add(this);
					if (!value.gameObject.inScene && gameObject.inScene) gameObject.Leave();
				}
				position = _p;
				rotation = _r;
				Vector3 _ps = value != null ? value.lossyScale : Vector3.one;
				localScale = new Vector3(_ps.x != 0 ? _s.x / _ps.x : localScale.x, _ps.y != 0 ? _s.y / _ps.y : localScale.y, _ps.z != 0 ? _s.z / _ps.z : localScale.z);
			}
		}

		public Transform root { get { return parent_ == null ? this : parent_.root; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		internal void Collect(List<GameObject> _list) {
			_list.Add(gameObject);
			foreach (var _c in children) _c.Collect(_list);
		}

		public Vector3 position {
			get { return parent_ == null ? localPosition : parent_.position + parent_.rotation * Vector3.Scale(parent_.lossyScale, localPosition); }
			set {
				if (parent_ == null) { localPosition = value; return; }
				Vector3 _v = Quaternion.Inverse(parent_.rotation) * (value - parent_.position), _s = parent_.lossyScale;
				localPosition = new Vector3(_s.x != 0 ? _v.x / _s.x : 0, _s.y != 0 ? _v.y / _s.y : 0, _s.z != 0 ? _v.z / _s.z : 0);
			}
		}
		public Quaternion rotation {
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}
		/// <summary>
		/// A plain component-wise product of scales that ignores rotation, unlike Unity, whose
		/// lossyScale comes from the world matrix and so changes under rotated, unevenly scaled
		/// parents.
		/// </summary>
		public Vector3 lossyScale { get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void LookAt(Vector3 _point) { rotation = Quaternion.LookRotation(_point - position); }
	}
}

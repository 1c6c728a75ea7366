// Stand-in for the Unity engine: Object, the base of everything the engine owns (clone, destroy, null once dead).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string _name;
		internal bool destroyed;
		internal static List<Object> doomed = new List<Object>();

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Alive(Object _o) { return (object)_o != null && !_o.destroyed; }
		public static implicit operator bool(Object _o) { return Alive(_o); }
		public static bool operator ==(Object _a, Object _b) {
			if ((object)_a == null || (object)_b == null) return !Alive(_a) && !Alive(_b);
			return ReferenceEquals(_a, _b);
		}
		public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }
		public override bool Equals(object _o) { return _o is Object _u ? this == _u : _o == null && !Alive(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// The object (a GameObject with its children, or a component) dies at the end of the frame.
		public static void Destroy(Object _o) { if (Alive(_o)) doomed.Add(_o); }

		internal static void Flush() {
			var _list = doomed.ToArray();
			doomed.Clear();
			foreach (var _o in _list) Kill(_o);
		}

		internal static void Kill(Object _o) {
			if (_o is GameObject _g) {
				if (_g.transform.parent) _g.transform.parent.children.Remove(_g.transform);
				_g.Die();
			} else if (_o is Component _c) {
				// A destroyed component gets no OnDestroy here, unlike Unity, which sends
				// OnDestroy (and OnDisable when enabled) to a MonoBehaviour.
				_c.gameObject.comps.Remove(_c);
				_c.destroyed = true;
			} else if ((object)_o != null) _o.destroyed = true;
		}

		public static Object Instantiate(Object _o, Vector3 _pos, Quaternion _rot) {
			Object _clone = Instantiate(_o);
			if (_clone is GameObject _g) { _g.transform.position = _pos; _g.transform.rotation = _rot; }
			else if (_clone is Component _c) { _c.transform.position = _pos; _c.transform.rotation = _rot; }
			return _clone;
		}

		// Clones a whole hierarchy: every component is copied field by field (arrays, lists and
		// serializable objects deeply), then references into the original point at the matching clones.
		public static Object Instantiate(Object _o) {
			GameObject _g = _o is GameObject _og ? _og : (_o as Component)?.gameObject;
			if (_g == null) {
				var _copy = (Object)_o.MemberwiseClone();
				_copy.name = _o.name + "(Clone)";
				return _copy;
			}
			var _map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var _gos = new List<GameObject>();
			_g.transform.Collect(_gos);
			foreach (var _s in _gos) {
				// MemberwiseClone copies every field, private and unserialized ones too; Unity's
				// Instantiate carries over only serialized fields, so the others start at their
				// initial values there.
				_map[_s] = _s.MemberwiseClone();
				foreach (var _c in _s.comps) _map[_c] = _c.MemberwiseClone();
			}
			foreach (var _v in new List<object>(_map.Values)) Fix(_v, _map);
			var _root = (GameObject)_map[_g];
			_root.name = _g.name + "(Clone)";
			Transform _t = _root.transform, _ot = _g.transform;
			_t.parent_ = null;
			_t.localPosition = _ot.position;
			_t.localRotation = _ot.rotation;
			foreach (var _s in _gos) {
				var _n = (GameObject)_map[_s];
				_n.inScene = true;
				GameObject.all.Add(_n);
				foreach (var _c in _n.comps) _c.awoken = _c.started = false;
			}
			foreach (var _s in _gos) foreach (var _c in ((GameObject)_map[_s]).comps.ToArray()) Component.Wake(_c);
			return (Object)_map[_o];
		}

		static void Fix(object _obj, Dictionary<object, object> _map) {
			for (var _t = _obj.GetType(); _t != null; _t = _t.BaseType)
				foreach (var _f in _t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					_f.SetValue(_obj, Copy(_f.GetValue(_obj), _map));
		}

		static readonly MethodInfo shallow = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object Copy(object _v, Dictionary<object, object> _map) {
			if (_v == null || _v is string || _v is Delegate || _v.GetType().IsValueType) return _v;
			if (_map.TryGetValue(_v, out var _m)) return _m;
			if (_v is Object) return _v;
			Type _t = _v.GetType();
			if (_v is Array _a) {
				var _b = (Array)_a.Clone();
				_map[_v] = _b;
				for (int i = 0; i < _b.Length; i++) _b.SetValue(Copy(_a.GetValue(i), _map), i);
				return _b;
			}
			if (_t.IsGenericType && _v is IList _l) {
				var _n = (IList)Activator.CreateInstance(_t);
				_map[_v] = _n;
				foreach (var _e in _l) _n.Add(Copy(_e, _map));
				return _n;
			}
			if (_t.IsGenericType && _v is IDictionary _d) {
				var _n = (IDictionary)Activator.CreateInstance(_t);
				_map[_v] = _n;
				foreach (DictionaryEntry _e in _d) _n[Copy(_e.Key, _map)] = Copy(_e.Value, _map);
				return _n;
			}
			if (_t.Assembly == typeof(object).Assembly || !(_t.Assembly == typeof(Object).Assembly || _t.IsDefined(typeof(SerializableAttribute), false))) return _v;
			var _c = shallow.Invoke(_v, null);
			_map[_v] = _c;
			Fix(_c, _map);
			return _c;
		}
	}
}

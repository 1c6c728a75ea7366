// Stand-in for the Unity engine: GameObject, a named holder of components in the scene (or outside it, as a prefab).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();	// the live scene objects
		internal List<Component> comps = new List<Component>();
		internal bool inScene = true;
		bool activeSelf_ = true;
		public string tag = "Untagged";

		public GameObject(string _name) {
			name = _name;
			all.Add(this);
			comps.Add(new Transform { gameObject = this });
		}

		public Transform transform { get { return (Transform)comps[0]; } }

		// Unity 4: reading `active` gives the state in the hierarchy, setting it sets this object's own flag.
		public bool active { get { return activeInHierarchy; } set { Activate(() => activeSelf_ = value); } }
		public bool activeInHierarchy { get { return activeSelf_ && (transform.parent_ == null || transform.parent_.gameObject.activeInHierarchy); } }

		public void SetActiveRecursively(bool _value) { Activate(() => SetAll(_value)); }
		void SetAll(bool _value) {
			activeSelf_ = _value;
			foreach (Transform _c in transform.children) _c.gameObject.SetAll(_value);
		}

		// Objects that come alive wake their sleeping components; the awake ones get OnEnable.
		void Activate(Action _set) {
			var _sub = new List<GameObject>();
			transform.Collect(_sub);
			var _was = _sub.ConvertAll(_g => _g.activeInHierarchy);
			_set();
			for (int i = 0; i < _sub.Count; i++)
				if (!_was[i] && _sub[i].activeInHierarchy)
					foreach (var _c in _sub[i].comps.ToArray())
						if (!_c.awoken) Component.Wake(_c);
						else if (_c is MonoBehaviour _b && _b.enabled) _b.Message("OnEnable", null);
		}

		internal void Die() {
			destroyed = true;
			all.Remove(this);
			foreach (var _c in comps) _c.destroyed = true;
			foreach (var _c in transform.children) _c.gameObject.Die();
		}

		internal void Leave() {
			inScene = false;
			all.Remove(this);
			foreach (var _c in transform.children) _c.gameObject.Leave();
		}

		public static GameObject Find(string _name) {
			// Only a whole name matches here, so a path such as "Parent/Child" finds nothing in
			// this stub, unlike Unity, whose GameObject.Find follows hierarchy paths.
			return all.Find(_g => _g.name == _name && _g.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component {
			var _c = Activator.CreateInstance<T>();
			_c.gameObject = this;
			comps.Add(_c);
			Component.Wake(_c);
			return _c;
		}

		public T GetComponent<T>() where T : Component { return (T)comps.Find(_c => _c is T); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		// Calls the method on every MonoBehaviour of this object; RequireReceiver logs when none has it.
		public void SendMessage(string _method, object _value = null, SendMessageOptions _options = SendMessageOptions.RequireReceiver) {
			if (!Send(_method, _value) && _options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + _method + " has no receiver!");
		}
		public void SendMessageUpwards(string _method, object _value = null, SendMessageOptions _options = SendMessageOptions.RequireReceiver) {
			bool _any = false;
			for (var _t = transform; _t != null; _t = _t.parent_) _any |= _t.gameObject.Send(_method, _value);
			if (!_any && _options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + _method + " has no receiver!");
		}
		internal bool Send(string _method, object _value) {
			bool _any = false;
			if (activeInHierarchy)
				foreach (var _c in comps.ToArray()) if (_c is MonoBehaviour _b && !_b.destroyed) _any |= _b.Message(_method, _value);
			return _any;
		}
	}
}

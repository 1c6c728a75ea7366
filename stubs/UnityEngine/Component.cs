// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (messages, Invoke timers, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public void SendMessageUpwards(string _method, object _value = null, SendMessageOptions _options = SendMessageOptions.RequireReceiver) { gameObject.SendMessageUpwards(_method, _value, _options); }

		// Awake, then OnEnable, once the component is in the scene on an active object; while a scene
		// is being built, they wait until the build is over.
		internal static void Wake(Component _c) {
			var _g = _c.gameObject;
			if (_c.awoken || _c.destroyed || !_g.inScene) return;
			if (Application.building > 0) { Application.sleeping.Add(_c); return; }
			if (!_g.activeInHierarchy) return;
			_c.awoken = true;
			if (_c is MonoBehaviour _b) {
				_b.Message("Awake", null);
				if (_b.enabled) _b.Message("OnEnable", null);
			}
		}
	}

	public class Behaviour : Component {
		bool enabled_ = true;
		public bool enabled {
			get { return enabled_; }
			set {
				bool _on = value && !enabled_;
				enabled_ = value;
				// Turning a script off sends no OnDisable here, whereas Unity calls OnDisable when
				// an enabled script is disabled.
				if (_on && awoken && this is MonoBehaviour _b && gameObject.activeInHierarchy) _b.Message("OnEnable", null);
			}
		}
	}

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float _seconds) { seconds = _seconds; }
	}

	public class AsyncOperation {
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Only stored; in Unity, false skips the layout pass before OnGUI.
		/// </summary>
		public bool useGUILayout = true;

		internal class Timer { internal MonoBehaviour owner; internal string method; internal double due; }
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Timer> timers = new List<Timer>();

		public static void print(object _message) { Debug.Log(_message); }

		// A message is a public or private instance method of the script with 0 or 1 parameter.
		internal static MethodInfo Find(Type _type, string _name) {
			if (!methods.TryGetValue((_type, _name), out var _m)) {
				for (var _t = _type; _m == null && _t != typeof(MonoBehaviour); _t = _t.BaseType)
					_m = Array.Find(_t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						_k => _k.Name == _name && _k.GetParameters().Length <= 1);
				methods[(_type, _name)] = _m;
			}
			return _m;
		}

		// Calls the message if the script has it; an exception in it is logged, as Unity does.
		internal bool Message(string _name, object _arg) {
			var _m = Find(GetType(), _name);
			if (_m != null) Call(_m, _m.GetParameters().Length == 1 ? new[] { _arg } : null);
			return _m != null;
		}
		internal object Call(MethodInfo _m, object[] _args) {
			try { return _m.Invoke(this, _args); }
			catch (Exception _e) { Debug.LogError((_e.InnerException ?? _e).ToString()); return null; }
		}

		public void Invoke(string _method, float _time) { timers.Add(new Timer { owner = this, method = _method, due = Time.now + _time }); }
		public bool IsInvoking() { return timers.Exists(_t => _t.owner == this); }
		public bool IsInvoking(string _method) { return timers.Exists(_t => _t.owner == this && _t.method == _method); }
		public void CancelInvoke() { timers.RemoveAll(_t => _t.owner == this); }
		public void CancelInvoke(string _method) { timers.RemoveAll(_t => _t.owner == this && _t.method == _method); }

		internal static void RunTimers() {
			foreach (var _t in timers.ToArray())
				if (_t.owner.destroyed) timers.Remove(_t);
				else if (Time.now + 1e-6 >= _t.due && timers.Remove(_t)) _t.owner.Message(_t.method, null);
		}

		// Runs at once up to the first yield.
		public Coroutine StartCoroutine(IEnumerator _routine) {
			var _c = new Coroutine { owner = this, routine = _routine };
			routines.Add(_c);
			Step(_c);
			return _c;
		}
		public Coroutine StartCoroutine(string _method, object _value = null) {
			var _m = Find(GetType(), _method);
			// A method name the script lacks throws a NullReferenceException here, whereas Unity
			// logs an error and starts nothing.
			return StartCoroutine((IEnumerator)Call(_m, _m.GetParameters().Length == 1 ? new[] { _value } : null));
		}

		static void Step(Coroutine _c) {
			_c.frame = Time.frames;
			bool _more = false;
			try { _more = _c.routine.MoveNext(); }
			catch (Exception _e) { Debug.LogError(_e.ToString()); }
			if (!_more) { _c.done = true; routines.Remove(_c); return; }
			_c.wait = _c.routine.Current;
			if (_c.wait is WaitForSeconds _w) _c.until = Time.now + _w.seconds;
		}

		// A coroutine waits one frame at least; then for its seconds of game time, its operation or its inner coroutine.
		internal static void RunRoutines() {
			foreach (var _c in routines.ToArray()) {
				if (_c.owner.destroyed || !_c.owner.gameObject.activeInHierarchy) routines.Remove(_c);
				else if (_c.frame < Time.frames && (_c.wait is WaitForSeconds ? Time.now + 1e-6 >= _c.until
					: _c.wait is AsyncOperation _a ? _a.isDone : !(_c.wait is Coroutine _k) || _k.done)) Step(_c);
			}
		}
	}
}

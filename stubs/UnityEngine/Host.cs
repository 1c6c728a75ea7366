// Stand-in for the Unity engine: these members exist only for the host program (the example console and the
// tests) that plays Unity's part: it steps frames, builds and loads scenes, registers prefabs and assets,
// reads the log and the live objects, calls an object's methods like the editor's menu, and sets input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static float step = 0.02f;	// seconds of one frame, before timeScale
		public static bool quit;	// set by Application.Quit
		public static List<string> log = new List<string>();	// every Debug.Log line
		public static List<string> loadedLevels = new List<string>();
		public static List<GameObject> objects { get { return GameObject.all; } }	// the live scene objects
		public static Dictionary<string, object> prefs { get { return PlayerPrefs.data; } }	// the saved PlayerPrefs

		internal static void Write(string _line) { log.Add(_line); Console.Out.WriteLine(_line); }

		public static void Reset() {
			foreach (var _g in GameObject.all.ToArray()) Object.Kill(_g);
			Object.doomed.Clear();
			MonoBehaviour.routines.Clear();
			MonoBehaviour.timers.Clear();
			Application.sleeping.Clear();
			Application.building = 0;
			Application.scenes.Clear();
			Resources.assets.Clear();
			PlayerPrefs.data.Clear();
			Time.now = Time.levelStart = 0;
			Time.frames = 0;
			Time.timeScale = 1;
			step = 0.02f;
			log.Clear();
			loadedLevels.Clear();
			quit = false;
			Input.Reset();
			GUI.Reset();
		}

		// One frame: Start, FixedUpdate (not while the time scale is 0), Update, Invoke timers,
		// coroutines, LateUpdate, the cameras' OnPreCull, OnGUI, input's end of frame, then the deaths.
		public static void Frame() {
			Time.frames++;
			Time.now += step * Time.timeScale;
			var _all = new List<MonoBehaviour>();
			foreach (var _g in GameObject.all.ToArray()) foreach (var _c in _g.comps) if (_c is MonoBehaviour _b) _all.Add(_b);
			foreach (var _b in _all) if (Live(_b) && !_b.started) { _b.started = true; _b.Message("Start", null); }
			if (Time.timeScale > 0) Each(_all, "FixedUpdate");
			Each(_all, "Update");
			MonoBehaviour.RunTimers();
			MonoBehaviour.RunRoutines();
			Each(_all, "LateUpdate");
			foreach (var _g in GameObject.all.ToArray())
				if (_g.GetComponent<Camera>() is Camera _cam && _cam.enabled) _g.Send("OnPreCull", null);
			GUI.BeginFrame();
			Each(_all, "OnGUI");
			GUI.EndFrame();
			Input.EndFrame();
			Object.Flush();
		}
		static bool Live(MonoBehaviour _b) { return !_b.destroyed && _b.awoken && _b.enabled && _b.gameObject.activeInHierarchy; }
		static void Each(List<MonoBehaviour> _list, string _message) { foreach (var _b in _list) if (_b.started && Live(_b)) _b.Message(_message, null); }

		// Frames for that many seconds of step: at time scale 0 the frames still pass.
		public static void Run(float _seconds) { for (int i = (int)Math.Round(_seconds / step); i > 0; i--) Frame(); }

		// A new object outside the scene, for building a prefab: no Awake, no frames, not found by
		// GameObject.Find. Children parented to it (set the parent before adding components) stay outside too.
		public static GameObject Prefab(string _name) { var _g = new GameObject(_name); _g.Leave(); return _g; }
		public static void Register(string _path, Object _asset) { Resources.assets[_path] = _asset; }

		// A scene is a builder run by Load or Application.LoadLevelAdditive; what it adds wakes when it returns.
		public static void RegisterScene(string _name, Action _build) { Application.scenes[_name] = _build; }
		public static void Load(string _name) { Application.Load(_name, false); }

		// The editor's menu: a public method (static too) or a [ContextMenu] item of a component of that
		// object, with the argument converted to the first parameter's type and the rest left at their
		// defaults; a result is logged as "= value". Else the inspector: a public field takes the argument.
		// False when none fits.
		public static bool Call(GameObject _g, string _method, string _arg = null) {
			// The argument as a value of that type (an enum by its name); throws when it is none.
			object Parse(Type _t) { return _t.IsEnum ? Enum.Parse(_t, _arg, true) : Convert.ChangeType(_arg, _t, CultureInfo.InvariantCulture); }
			var _found = new List<(Component, MethodInfo)>();
			foreach (var _c in _g.comps)
				foreach (var _m in _c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if ((_m.IsPublic && _m.Name == _method || _m.GetCustomAttribute<ContextMenu>()?.menuItem == _method) && Array.FindAll(_m.GetParameters(), _p => !_p.IsOptional).Length <= (_arg == null ? 0 : 1) && _m.GetParameters().Length >= (_arg == null ? 0 : 1))
						_found.Add((_c, _m));
			_found.Sort((a, b) => (a.Item2.GetParameters().Length > 0 && a.Item2.GetParameters()[0].ParameterType == typeof(string)).CompareTo(b.Item2.GetParameters().Length > 0 && b.Item2.GetParameters()[0].ParameterType == typeof(string)));
			foreach (var (_c, _m) in _found) {
				object[] _args = Array.ConvertAll(_m.GetParameters(), _p => _p.DefaultValue);
				if (_arg != null) {
					try { _args[0] = Parse(_m.GetParameters()[0].ParameterType); }
					catch (Exception) { continue; }
				}
				try { object _r = _m.Invoke(_c, _args); if (_m.ReturnType != typeof(void)) Write("= " + _r); }
				catch (Exception _e) { Debug.LogError((_e.InnerException ?? _e).ToString()); }
				return true;
			}
			// Else the inspector: a public field of that name takes the argument.
			foreach (var _c in _g.comps) {
				FieldInfo _f = _c.GetType().GetField(_method);
				if (_f == null || _arg == null) continue;
				try { _f.SetValue(_c, Parse(_f.FieldType)); }
				catch (Exception) { continue; }
				return true;
			}
			return false;
		}

		// --- input, screen and GUI record ---
		// The mouse (bottom-left origin): pressing, moving while held, releasing. Down/up flags last one frame.
		public static void SetMouse(float _x, float _y, bool _held) { Input.Mouse(_x, _y, _held); }
		public static void Key(KeyCode _key, bool _held) { Input.Key(_key.ToString(), _held); }
		public static void Key(string _name, bool _held) { Input.Key(_name, _held); }
		public static void SetAxis(string _name, float _value) { Input.axes[_name] = _value; }
		public static Vector3 acceleration { get { return Input.acceleration; } set { Input.acceleration = value; } }
		// Replaces the text of the focused text field (the last clicked one, else the first) in the next frame.
		public static void Type(string _text) { GUI.typed = _text; }
		public static void SetScreen(int _width, int _height) { Screen.width = _width; Screen.height = _height; }
		// What GUI drew in the last frame: kind (Button, Label, DrawTexture, DrawTextureWithTexCoords,
		// TextField), rect in mouse coordinates, text or texture name.
		public static List<(string kind, Rect rect, string text)> gui { get { return GUI.record; } }
	}
}

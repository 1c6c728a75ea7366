// Stand-in for the Unity engine: Application (scenes the host registered, Quit), Resources, PlayerPrefs and Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Application {
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static int building;	// while a scene is built, its components wait to wake
		internal static List<Component> sleeping = new List<Component>();

		/// <summary>
		/// Always the Windows editor here, whatever the machine; in Unity this reports the platform
		/// the player runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
		public static void Quit() { Host.quit = true; }
		public static void LoadLevelAdditive(string _name) { Load(_name, true); }

		// Runs the builder the host registered under that name; a full load first ends every scene object.
		internal static void Load(string _name, bool _additive) {
			if (!scenes.TryGetValue(_name, out var _build)) { Debug.LogError("Level '" + _name + "' couldn't be loaded"); return; }
			if (!_additive) {
				foreach (var _g in GameObject.all.ToArray()) Object.Kill(_g);
				Time.levelStart = Time.now;
			}
			Host.loadedLevels.Add(_name);
			building++;
			try { _build(); }
			finally { building--; }
			if (building > 0) return;
			var _list = sleeping.ToArray();
			sleeping.Clear();
			foreach (var _c in _list) Component.Wake(_c);
		}
	}

	public static class Resources {
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string _path) { return assets.TryGetValue(_path, out var _o) ? _o : null; }
		public static Object Load(string _path, Type _type) { var _o = Load(_path); return _type.IsInstanceOfType(_o) ? _o : null; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Prefs live only in this dictionary for the run, unlike Unity, which keeps them between
		/// runs.
		/// </summary>
		internal static Dictionary<string, object> data = new Dictionary<string, object>();
		public static int GetInt(string _key, int _default = 0) { return data.TryGetValue(_key, out var _v) && _v is int _i ? _i : _default; }
		public static void SetInt(string _key, int _value) { data[_key] = _value; }
		public static string GetString(string _key, string _default = "") { return data.TryGetValue(_key, out var _v) && _v is string _s ? _s : _default; }
		public static void SetString(string _key, string _value) { data[_key] = _value; }
	}

	public static class Debug {
		public static void Log(object _message) { Host.Write("" + _message); }
		public static void LogError(object _message) { Host.Write("Error: " + _message); }
	}
}

// Stand-in for the Unity engine: immediate-mode GUI, Input and Screen. GUI keeps a record of what each
// frame drew, in mouse coordinates (bottom-left origin), for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState { public Texture2D background; }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
	}

	public class GUISkin : Object { public GUIStyle[] customStyles = new GUIStyle[0]; }

	public class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
		// What the frame drew: kind, rect in mouse coordinates, text or texture name.
		internal static List<(string kind, Rect rect, string text)> record = new List<(string, Rect, string)>();
		// Open scroll views: the offset they add and the visible area, both before the matrix.
		static Stack<(Vector2 offset, Rect clip)> views = new Stack<(Vector2, Rect)>();
		static Vector2 offset;
		static Rect clip;
		internal static int focus, fieldCount;
		internal static string typed;

		internal static void BeginFrame() { record.Clear(); views.Clear(); matrix = Matrix4x4.identity; color = Color.white; offset = Vector2.zero; clip = new Rect(-1e6f, -1e6f, 2e6f, 2e6f); fieldCount = 0; }
		internal static void EndFrame() { typed = null; }
		internal static void Reset() { BeginFrame(); skin = null; focus = 0; typed = null; }

		// A point on the screen (mouse coordinates) in the GUI space before the matrix.
		static Vector2 Unmap(Vector3 _mouse)
		{
			Matrix4x4 m = matrix;
			float x = _mouse.x - m.m03, y = Screen.height - _mouse.y - m.m13, det = m.m00 * m.m11 - m.m01 * m.m10;
			return new Vector2((m.m11 * x - m.m01 * y) / det, (m.m00 * y - m.m10 * x) / det);
		}
		static bool Inside(Rect _r, Vector3 _mouse)
		{
			Vector2 p = Unmap(_mouse);
			return clip.Contains(p) && _r.Contains(p - offset);
		}
		static bool Clicked(Rect _r)
		{
			return Input.GetMouseButtonUp(0) && Inside(_r, Input.mousePosition) && Inside(_r, Input.downPosition);
		}
		static void Record(string _kind, Rect _r, string _text)
		{
			// Only the part inside the open scroll views is drawn (and clickable).
			Rect a = Rect.MinMaxRect(Mathf.Max(_r.x + offset.x, clip.xMin), Mathf.Max(_r.y + offset.y, clip.yMin), Mathf.Min(_r.xMax + offset.x, clip.xMax), Mathf.Min(_r.yMax + offset.y, clip.yMax));
			if (a.width < 0 || a.height < 0) return;
			Vector3 p = matrix.MultiplyPoint3x4(new Vector3(a.x, a.y, 0)), q = matrix.MultiplyPoint3x4(new Vector3(a.xMax, a.yMax, 0));
			float x0 = Mathf.Min(p.x, q.x), y1 = Mathf.Max(p.y, q.y);
			record.Add((_kind, new Rect(x0, Screen.height - y1, Mathf.Abs(q.x - p.x), Mathf.Abs(q.y - p.y)), _text ?? ""));
		}

		public static bool Button(Rect _r, string _text) { return Button(_r, _text, null); }
		public static bool Button(Rect _r, string _text, GUIStyle _style)
		{
			Record("Button", _r, _text != "" || _style == null || !_style.normal.background ? _text : _style.normal.background.name);
			return Clicked(_r);
		}
		public static void Label(Rect _r, string _text) { Record("Label", _r, _text); }
		/// <summary>
		/// The style is ignored here; in Unity it sets the font, colours and alignment of the text.
		/// </summary>
		public static void Label(Rect _r, string _text, GUIStyle _style) { Record("Label", _r, _text); }
		public static void DrawTexture(Rect _r, Texture _t) { Record("DrawTexture", _r, _t ? _t.name : ""); }
		/// <summary>
		/// Records the texture's name only and ignores the texture coordinates, which in Unity pick
		/// the part of the texture drawn.
		/// </summary>
		public static void DrawTextureWithTexCoords(Rect _r, Texture _t, Rect _coords) { Record("DrawTextureWithTexCoords", _r, _t ? _t.name : ""); }
		public static string TextField(Rect _r, string _text, int _maxLength)
		{
			int id = fieldCount++;
			if (Clicked(_r)) focus = id;
			if (focus == id && typed != null) { _text = typed.Length > _maxLength ? typed.Substring(0, _maxLength) : typed; typed = null; }
			Record("TextField", _r, _text);
			return _text;
		}
		public static Vector2 BeginScrollView(Rect _pos, Vector2 _scroll, Rect _view) { return BeginScrollView(_pos, _scroll, _view, false, false); }
		// A drag that starts inside the visible area scrolls the content, the way a finger does.
		public static Vector2 BeginScrollView(Rect _pos, Vector2 _scroll, Rect _view, bool _alwaysH, bool _alwaysV)
		{
			Rect vis = new Rect(_pos.x + offset.x, _pos.y + offset.y, _pos.width, _pos.height);
			if (Input.GetMouseButton(0) && vis.Contains(Unmap(Input.downPosition)))
			{
				Vector2 d = Unmap(Input.mousePosition) - Unmap(Input.lastPosition);
				_scroll = new Vector2(Mathf.Clamp(_scroll.x - d.x, 0, Mathf.Max(0, _view.width - _pos.width)), Mathf.Clamp(_scroll.y - d.y, 0, Mathf.Max(0, _view.height - _pos.height)));
			}
			views.Push((offset, clip));
			offset = new Vector2(vis.x + _view.x - _scroll.x, vis.y + _view.y - _scroll.y);
			clip = Rect.MinMaxRect(Mathf.Max(clip.xMin, vis.xMin), Mathf.Max(clip.yMin, vis.yMin), Mathf.Min(clip.xMax, vis.xMax), Mathf.Min(clip.yMax, vis.yMax));
			return _scroll;
		}
		public static void EndScrollView() { (offset, clip) = views.Pop(); }
	}

	public static class Screen
	{
		/// <summary>
		/// 960 by 640 until the host sets other sizes, where Unity reports the real window or
		/// screen.
		/// </summary>
		public static int width { get; internal set; } = 960;
		public static int height { get; internal set; } = 640;
	}

	public static class Input
	{
		internal static Vector3 downPosition, lastPosition;
		internal static bool held, down, up;
		internal static HashSet<string> keys = new HashSet<string>(), keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		/// <summary>
		/// Only the left button (0) is ever down here; Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int _b) { return _b == 0 && held; }
		public static bool GetMouseButtonDown(int _b) { return _b == 0 && down; }
		public static bool GetMouseButtonUp(int _b) { return _b == 0 && up; }
		public static bool GetKey(string _name) { return keys.Contains(_name.ToLower()); }
		public static bool GetKey(KeyCode _k) { return GetKey(_k.ToString()); }
		public static bool GetKeyDown(string _name) { return keysDown.Contains(_name.ToLower()); }
		public static bool GetKeyDown(KeyCode _k) { return GetKeyDown(_k.ToString()); }
		public static bool GetKeyUp(string _name) { return keysUp.Contains(_name.ToLower()); }
		public static bool GetKeyUp(KeyCode _k) { return GetKeyUp(_k.ToString()); }
		/// <summary>
		/// An unknown axis gives 0 here, while Unity throws an ArgumentException.
		/// </summary>
		public static float GetAxis(string _name) { float v; return axes.TryGetValue(_name, out v) ? v : 0; }

		internal static void EndFrame() { down = up = false; keysDown.Clear(); keysUp.Clear(); lastPosition = mousePosition; }
		internal static void Reset() { EndFrame(); held = false; keys.Clear(); axes.Clear(); mousePosition = downPosition = lastPosition = acceleration = Vector3.zero; Screen.width = 960; Screen.height = 640; }
		internal static void Mouse(float _x, float _y, bool _held)
		{
			mousePosition = new Vector3(_x, _y, 0);
			if (_held && !held) { down = true; downPosition = lastPosition = mousePosition; }
			if (!_held && held) up = true;
			held = _held;
		}
		internal static void Key(string _name, bool _held)
		{
			_name = _name.ToLower();
			if (_held && keys.Add(_name)) keysDown.Add(_name);
			if (!_held && keys.Remove(_name)) keysUp.Add(_name);
		}
	}
}

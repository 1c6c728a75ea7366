// The example: plays Unity's part. It builds the named scene in code, then reads commands from
// standard input, one a line, and plays the frames they call for.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Keeps no state of its own. Every command acts on Host, and each input ends with Host.Frame so
/// the scene answers before the next command is read.
/// </summary>
public static class Program
{
	public static void Main(string[] _args)
	{
		// With no argument the main page is played.
		Start(_args.Length > 0 ? _args[0] : "main");
		string _line;
		// Stops at the end of input, or as soon as a frame has set Host.quit.
		while (!Host.quit && (_line = Console.ReadLine()) != null)
		{
			Do(_line);
		}
		if (Host.quit)
		{
			Console.WriteLine("The game quit.");
		}
	}

	// A fresh engine with every scene and Resources asset registered, then the scene loaded.
	public static void Start(string _scene)
	{
		// The reset must come first, so the scenes and assets are registered on an empty engine
		// before one of them is loaded.
		Host.Reset();
		Scenes.Register();
		Load(_scene);
	}

	static void Load(string _scene)
	{
		Host.Load(_scene);
		// One frame after loading, so the built scene has run once before the first command.
		Host.Frame();
	}

	// One command; a malformed one says so and changes nothing.
	public static void Do(string _line)
	{
		// Runs of spaces count as one separator; a blank line or one starting with "#" is ignored.
		string[] _word = _line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (_word.Length == 0 || _word[0].StartsWith("#"))
		{
			return;
		}
		try
		{
			// The key joins the word and the word count: "click 10 20" gives "click/3", so a wrong
			// number of arguments falls through to the malformed message.
			switch (_word[0] + "/" + _word.Length)
			{
				case "wait/2": Host.Run(Number(_word[1])); return;
				case "click/3": Click(Number(_word[1]), Number(_word[2])); return;
				case "drag/5": Drag(Number(_word[1]), Number(_word[2]), Number(_word[3]), Number(_word[4])); return;
				case "key/2": case "key/3": Key(_word[1], _word.Length > 2 ? Number(_word[2]) : 0); return;
				case "tilt/2": Tilt(Number(_word[1])); return;
				case "screen/3": Host.SetScreen((int)Number(_word[1]), (int)Number(_word[2])); Host.Frame(); return;
				case "call/3": case "call/4": Call(_word[1], _word[2], _word.Length > 3 ? _word[3] : null); return;
				case "load/2": Load(_word[1]); return;
				case "show/1": Show(); return;
			}
			if (_word[0] == "type" && _word.Length > 1)
			{
				// After trimming, the text is everything after "type ", with its inner spaces
				// kept.
				Host.Type(_line.Trim().Substring(5));
				Host.Frame();
				return;
			}
		}
		catch (FormatException) { }
		Console.WriteLine("Malformed command: " + _line.Trim() + " (wait S | click X Y | drag X1 Y1 X2 Y2 | key NAME [S] | tilt V | type TEXT | screen W H | call OBJECT METHOD [ARG] | load SCENE | show)");
	}

	static float Number(string _text)
	{
		// Invariant culture, so "0.5" parses the same under any system locale.
		return float.Parse(_text, NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	static void Click(float _x, float _y)
	{
		// Press and release fall in separate frames, so one frame sees the button held.
		Host.SetMouse(_x, _y, true);
		Host.Frame();
		Host.SetMouse(_x, _y, false);
		Host.Frame();
	}

	static void Drag(float _x1, float _y1, float _x2, float _y2)
	{
		Host.SetMouse(_x1, _y1, true);
		Host.Frame();
		// Five even steps: from (0, 0) to (100, 0) the pointer passes 20, 40, 60, 80 and 100, one
		// frame each, then is released; seven frames in all.
		for (int i = 1; i <= 5; i++)
		{
			Host.SetMouse(_x1 + (_x2 - _x1) * i / 5, _y1 + (_y2 - _y1) * i / 5, true);
			Host.Frame();
		}
		Host.SetMouse(_x2, _y2, false);
		Host.Frame();
	}

	// Held for that many seconds, or one frame.
	static void Key(string _name, float _seconds)
	{
		Host.Key(_name, true);
		Host.Frame();
		// _seconds is 0 when the command gives no duration.
		Host.Run(_seconds);
		Host.Key(_name, false);
		Host.Frame();
	}

	// The device's tilt: the accelerometer's y and the Horizontal axis, held until the next tilt.
	static void Tilt(float _value)
	{
		// One value drives both inputs.
		Host.acceleration = new Vector3(0, _value, 0);
		Host.SetAxis("Horizontal", _value);
		Host.Frame();
	}

	// The editor's menu on a scene object, active or not.
	static void Call(string _object, string _method, string _arg)
	{
		// The first object with that name wins.
		GameObject _g = Host.objects.Find(_o => _o.name == _object);
		if (_g == null)
		{
			Console.WriteLine("No object " + _object);
		}
		else if (!Host.Call(_g, _method, _arg))
		{
			Console.WriteLine("No method " + _method + (_arg == null ? "()" : "(" + _arg + ")") + " on " + _object);
		}
		else
		{
			// A frame runs only when the call was made.
			Host.Frame();
		}
	}

	// What the last frame shows, and the saved player data.
	public static void Show()
	{
		Console.WriteLine(string.Format("-- {0:0.00} s, screen {1}x{2}, time scale {3}", Time.time, Screen.width, Screen.height, Time.timeScale));
		foreach (var _d in Host.gui)
		{
			Console.WriteLine("GUI " + _d.kind + " " + Area(_d.rect) + " " + ("" + _d.text).Replace("\n", "\\n"));
		}
		foreach (GameObject _g in Host.objects)
		{
			// Inactive objects are skipped, and each component is printed only while it is
			// enabled.
			if (!_g.activeInHierarchy)
			{
				continue;
			}
			GUITexture _texture = _g.GetComponent<GUITexture>();
			if (_texture && _texture.enabled)
			{
				Console.WriteLine("GUITexture " + _g.name + " " + Area(_texture.GetScreenRect()) + " " + (_texture.texture ? _texture.texture.name : "-"));
			}
			GUIText _text = _g.GetComponent<GUIText>();
			if (_text && _text.enabled)
			{
				Console.WriteLine("GUIText " + _g.name + " " + Area(_text.GetScreenRect()) + " \"" + _text.text.Replace("\n", "\\n") + "\" font " + _text.fontSize);
			}
			Camera _camera = _g.GetComponent<Camera>();
			if (_camera && _camera.enabled)
			{
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Camera {0} {1} fov {2:0.##} size {3:0.##}", _g.name, Area(_camera.pixelRect), _camera.fieldOfView, _camera.orthographicSize));
			}
			Renderer _renderer = _g.GetComponent<Renderer>();
			if (_renderer && _renderer.enabled)
			{
				// One line for each material.
				foreach (Material _m in _renderer.materials)
				{
					Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Renderer {0} {1} alpha {2} offset ({3:0.###}, {4:0.###}) color ({5:0.##}, {6:0.##}, {7:0.##})", _g.name, _m.mainTexture ? _m.mainTexture.name : "-", _m.GetTexture("_AlphaTex") ? _m.GetTexture("_AlphaTex").name : "-", _m.GetTextureOffset("_MainTex").x, _m.GetTextureOffset("_MainTex").y, _m.color.r, _m.color.g, _m.color.b));
				}
			}
			Animation _animation = _g.GetComponent<Animation>();
			// Only playing animations are printed, one line for each enabled state, with the
			// object's world position.
			if (_animation && _animation.isPlaying)
			{
				foreach (AnimationState _state in _animation)
				{
					if (_state.enabled)
					{
						Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Animation {0} at ({1:0.##}, {2:0.##}, {3:0.##}) {4}", _g.name, _g.transform.position.x, _g.transform.position.y, _g.transform.position.z, _state.name));
					}
				}
			}
		}
		foreach (var _pref in Host.prefs)
		{
			Console.WriteLine("Saved " + _pref.Key + " = " + _pref.Value);
		}
	}

	static string Area(Rect _r)
	{
		// Rounds to whole pixels, e.g. an x of 12.6 prints as 13.
		return string.Format(CultureInfo.InvariantCulture, "[{0:0} {1:0} {2:0}x{3:0}]", _r.x, _r.y, _r.width, _r.height);
	}
}

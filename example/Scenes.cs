// The scenes the example plays, built in code the way the Unity scenes hold them, and the Resources
// assets they load. Art is blank placeholder textures; clips and sounds have only a name and a length.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// Every scene and asset, on a fresh engine.
	public static void Register()
	{
		Host.RegisterScene("main", BuildMain);
		Host.RegisterScene("achievements", BuildAchievements);
		Host.RegisterScene("load", BuildLoad);
		Host.RegisterScene("room", BuildRoom);
		Host.RegisterScene("endgame", BuildEndGame);
		Host.RegisterScene("editor", BuildEditor);
		for (int i = 0; i < ActorInforBox.ActorValue.GetLength(0); i++)
		{
			RegisterHero(ActorInforBox.ActorValue[i, 0]);
		}
	}

	// A hero's three models: "_Showoff" for the carousel (idle, show-offs with their sound and
	// props, the change effects), "_People" for the swap (MRun, Stop) and the plain running model.
	static void RegisterHero(string _name)
	{
		GameObject _effect = Host.Prefab("Change_FX");
		GameObject _back = Host.Prefab("Change_Back_FX");
		GameObject _showoff = Model(_name + "_Showoff", "Idle", 2f, "Run", 0.8f, "ShowOff1", 3f, "ShowOff2", 3f);
		_showoff.AddComponent<AudioSource>();
		GameObject _item = Go("Item", _showoff.transform);
		ActorAnimationScript _script = _showoff.AddComponent<ActorAnimationScript>();
		_script.actorName = _name;
		_script.actorHip = Go("Hip", _showoff.transform).transform;
		_script.items = new GameObject[] { _item };
		_script.actorItem = new List<ActorItem> { new ActorItem { _item = new GameObject[] { _item } }, new ActorItem { _item = new GameObject[0] } };
		_script.animatName = new string[] { "ShowOff1", "ShowOff2" };
		_script.clips = new AudioClip[] { new AudioClip(_name + "_ShowOff1", 3f), null };
		_script.effects = new GameObject[] { _effect, _back };
		Host.Register("Actor/" + _name + "_Showoff", _showoff);
		Host.Register("Actor/" + _name + "_People", Model(_name + "_People", "MRun", 0.8f, "Stop", 1f));
		Host.Register("Actor/" + _name, Model(_name, "Run", 0.8f, "Jump", 0.6f, "Roll", 0.8f));
	}

	// A prefab with an Animation holding the named clips, each followed by its length.
	static GameObject Model(string _name, params object[] _clips)
	{
		GameObject _model = Host.Prefab(_name);
		Animation _animation = _model.AddComponent<Animation>();
		for (int i = 0; i < _clips.Length; i += 2)
		{
			_animation.AddClip(new AnimationClip((string)_clips[i], (float)_clips[i + 1]), (string)_clips[i]);
		}
		return _model;
	}

	// The objects every scene holds, unless it is added on top of a scene that has them (found by
	// name: a scene built in the same go has not woken yet).
	static void Common()
	{
		if (!GameObject.Find("PlayerPref"))
		{
			Go("PlayerPref").AddComponent<PlayerPref>();
		}
		if (!GameObject.Find("SoundController"))
		{
			Go("SoundController").AddComponent<SoundControllerScript>();
		}
		if (!GameObject.Find("Payment"))
		{
			Go("Payment").AddComponent<PaymentScript>();
		}
	}

	static GameObject Go(string _name, Transform _parent = null)
	{
		GameObject _g = new GameObject(_name);
		_g.transform.parent = _parent;
		return _g;
	}

	static T Add<T>(string _name, Transform _parent = null) where T : Component
	{
		return Go(_name, _parent).AddComponent<T>();
	}

	static Texture2D Blank(string _name, int _width = 64, int _height = 64)
	{
		Texture2D _texture = new Texture2D(_width, _height);
		_texture.name = _name;
		return _texture;
	}

	// _prefix0 .. _prefixN-1
	static Texture2D[] Blanks(string _prefix, int _count)
	{
		Texture2D[] _textures = new Texture2D[_count];
		for (int i = 0; i < _count; i++)
		{
			_textures[i] = Blank(_prefix + i);
		}
		return _textures;
	}

	// A GUITexture with a blank texture named after its object, centred at (x, y) and sized
	// (w, h) in fractions of the screen while its parents are unscaled.
	static GUITexture Picture(string _name, Transform _parent, float _x, float _y, float _w, float _h)
	{
		GUITexture _picture = Add<GUITexture>(_name, _parent);
		_picture.texture = Blank(_name);
		_picture.transform.localPosition = new Vector3(_x, _y, 0);
		_picture.transform.localScale = new Vector3(_w, _h, 1);
		return _picture;
	}

	static GuiButton Button(string _name, Transform _parent, float _x, float _y, float _w = 0.1f, float _h = 0.06f)
	{
		return Picture(_name, _parent, _x, _y, _w, _h).gameObject.AddComponent<GuiButton>();
	}

	// A number shown by a GUIText, placed and sized like Picture.
	static NumObjectScript Number(string _name, Transform _parent, float _x, float _y, float _w, float _h)
	{
		GUIText _text = Add<GUIText>(_name, _parent);
		_text.transform.localPosition = new Vector3(_x, _y, 0);
		_text.transform.localScale = new Vector3(_w, _h, 1);
		return _text.gameObject.AddComponent<NumObjectScript>();
	}

	// A root whose children count in 640x960 design units.
	static Transform Root(string _name)
	{
		Transform _root = Go(_name).transform;
		_root.localScale = new Vector3(1 / 640f, 1 / 960f, 1);
		return _root;
	}

	// A scroll view's Layer: a full-screen GUITexture under a design-unit root.
	static Transform Layer(string _name)
	{
		GUITexture _layer = Add<GUITexture>(_name, Root(_name + "Root"));
		_layer.transform.localPosition = new Vector3(320, 480, 0);
		_layer.transform.localScale = new Vector3(640, 960, 1);
		return _layer.transform;
	}

	// A scroll view over a full-screen layer, with its skin, the shared textures (named as
	// CameraAdjustGUIElementSize.TextureIndex) and a row box of that height.
	static T GuiView<T>(string _name, string _layer, int _boxHeight) where T : CameraAdjustGUIElementSize
	{
		T _view = Add<T>(_name);
		_view.Layer = Layer(_layer);
		_view.SelfGUISkin = Skin(2);
		_view.textures = Array.ConvertAll(Enum.GetNames(typeof(CameraAdjustGUIElementSize.TextureIndex)), _n => Blank(_n));
		_view.boxTexture = Blank(_name + "Box", 600, _boxHeight);
		return _view;
	}

	// A skin with the custom styles a view's OnGUI uses.
	static GUISkin Skin(int _styles)
	{
		GUISkin _skin = new GUISkin();
		_skin.customStyles = new GUIStyle[_styles];
		for (int i = 0; i < _styles; i++)
		{
			_skin.customStyles[i] = new GUIStyle();
		}
		return _skin;
	}
}

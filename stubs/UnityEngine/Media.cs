// Stand-in for the Unity engine: textures, GUI elements, animation, audio, cameras, renderers and materials.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int _width, int _height) { width = _width; height = _height; }
	}

	public class GUIElement : Behaviour
	{
		// Centre at position × screen, size lossy scale × screen, bottom-left origin.
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w / 2, p.y * Screen.height - h / 2, w, h);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		public AnimationClip(string _name, float _length) { name = _name; length = _length; }
	}

	// A TrackedReference in Unity, not an Object: `if(state)` only asks whether it exists.
	public class AnimationState
	{
		internal AnimationClip clip_;
		internal bool on;
		internal double start;
		public string name;
		public float speed = 1;
		public WrapMode wrapMode;
		public float length { get { return clip_ ? clip_.length : 0; } }
		// Evaluated lazily from game time: a clip that does not loop stops after its length.
		public bool enabled
		{
			get
			{
				if (on && wrapMode != WrapMode.Loop && wrapMode != WrapMode.PingPong && wrapMode != WrapMode.ClampForever
					&& (Time.now - start) * System.Math.Abs(speed) + 1e-6 >= length) on = false;
				return on;
			}
			set { on = value; start = Time.now; }
		}
		public static implicit operator bool(AnimationState _s) { return _s != null; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true, animatePhysics;

		public AnimationState this[string _name] { get { return states.Find(_s => _s.name == _name); } }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
		public void AddClip(AnimationClip _clip, string _name)
		{
			AnimationState s = this[_name];
			if (s == null) states.Add(s = new AnimationState { name = _name });
			s.clip_ = _clip;
			s.wrapMode = _clip ? _clip.wrapMode : WrapMode.Default;
		}
		public AnimationClip GetClip(string _name) { AnimationState s = this[_name]; return s ? s.clip_ : null; }
		public bool isPlaying { get { return states.Exists(_s => _s.enabled); } }
		public bool IsPlaying(string _name) { AnimationState s = this[_name]; return s && s.enabled; }
		public bool Play()
		{
			if (!clip) return false;
			if (this[clip.name] == null) AddClip(clip, clip.name);
			return Play(clip.name);
		}
		public bool Play(string _name)
		{
			AnimationState s = this[_name];
			if (s == null) return false;
			Stop();
			s.enabled = true;
			return true;
		}
		/// <summary>
		/// Switches at once: every other state stops and this one starts, with no fade, where Unity
		/// blends the two over a fade time.
		/// </summary>
		public void CrossFade(string _name) { Play(_name); }
		public void Stop() { foreach (AnimationState s in states) s.on = false; }
		public void Stop(string _name) { AnimationState s = this[_name]; if (s) s.on = false; }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string _name, float _length) { name = _name; length = _length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool mute, loop, playOnAwake = true;
		/// <summary>
		/// Neither method plays or stops anything, and no playing state is kept; in Unity they
		/// start and stop the clip.
		/// </summary>
		public void Play() { }
		public void Stop() { }
	}

	public class Camera : Behaviour
	{
		bool rectSet;
		Rect pixelRect_;
		public float fieldOfView = 60, orthographicSize = 5;
		public DepthTextureMode depthTextureMode;
		public Rect pixelRect
		{
			get { return rectSet ? pixelRect_ : new Rect(0, 0, Screen.width, Screen.height); }
			set { pixelRect_ = value; rectSet = true; }
		}
		// The first enabled camera tagged MainCamera, else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject g in GameObject.all)
					if (g.activeInHierarchy)
						foreach (Component c in g.comps)
							if (c is Camera k && k.enabled)
							{
								if (g.tag == "MainCamera") return k;
								// Unity's Camera.main returns null when no enabled camera is
								// tagged MainCamera; falling back to the first enabled untagged
								// camera is this stub's own.
								if (first == null) first = k;
							}
				return first;
			}
		}
		// A plain perspective projection: pixels, bottom-left origin, z the distance in front.
		public Vector3 WorldToScreenPoint(Vector3 _p)
		{
			Vector3 d = _p - transform.position, f = transform.forward, r = transform.right, u = transform.up;
			float z = Vector3.Dot(d, f), t = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			Rect px = pixelRect;
			float aspect = px.width / px.height;
			return new Vector3(px.x + (1 + Vector3.Dot(d, r) / (z * t * aspect)) * px.width / 2, px.y + (1 + Vector3.Dot(d, u) / (z * t)) * px.height / 2, z);
		}
	}

	public class Shader : Object
	{
		public bool isSupported = true;
		/// <summary>
		/// Any name gives a new shader, never null; Unity's Shader.Find returns null for a shader
		/// it cannot find.
		/// </summary>
		public static Shader Find(string _name) { return new Shader { name = _name }; }
	}

	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Shader shader = Shader.Find("Diffuse");
		public Color color = Color.white;
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string _name, Texture _t) { textures[_name] = _t; }
		public Texture GetTexture(string _name) { Texture t; return textures.TryGetValue(_name, out t) ? t : null; }
		public void SetTextureOffset(string _name, Vector2 _o) { offsets[_name] = _o; }
		public Vector2 GetTextureOffset(string _name) { Vector2 o; return offsets.TryGetValue(_name, out o) ? o : Vector2.zero; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		/// <summary>
		/// Hands back materials[0] itself; Unity's material makes a copy for this renderer on first
		/// access.
		/// </summary>
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class MeshRenderer : Renderer { }
}

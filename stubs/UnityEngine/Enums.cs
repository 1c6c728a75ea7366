// Stand-in for the Unity engine: the enums and attributes the scripts name (values as in Unity 4).
using System;

namespace UnityEngine {
	/// <summary>
	/// Only these keys, at Unity's values; Unity's KeyCode has many more.
	/// </summary>
	public enum KeyCode { None = 0, Escape = 27, A = 97, D = 100, S = 115, W = 119 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum DepthTextureMode { Depth = 1 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute {
		public readonly string menuItem;
		public ContextMenu(string _item) { menuItem = _item; }
	}
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string _path) { } }
	public sealed class RequireComponent : Attribute { public RequireComponent(Type _type) { } }
}

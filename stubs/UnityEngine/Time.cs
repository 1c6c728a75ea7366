// Stand-in for the Unity engine: Time, the game clock that the host's frames advance by a fixed step.
namespace UnityEngine {
	public static class Time {
		internal static double now, levelStart;
		internal static int frames;
		public static float timeScale { get; set; } = 1;
		public static float time { get { return (float)now; } }
		public static float fixedTime { get { return (float)now; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
		public static float deltaTime { get { return Host.step * timeScale; } }
	}
}

// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
namespace UnityEngine
{
	/// <summary>
	/// Set by Engine.Step for each frame.
	/// </summary>
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}
}

// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Each call writes one line to standard output saying what it logs or would draw.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message, Object context = null) { Console.WriteLine("Warning: " + message + (context == null ? "" : " (" + context.name + ")")); }
		public static void Break() { Console.WriteLine("Debug.Break"); }

		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f)
		{
			Console.WriteLine("DrawLine " + start + " " + end + " " + color);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f)
		{
			Console.WriteLine("DrawRay " + start + " " + dir + " " + color);
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawRay(Vector3 from, Vector3 direction) { Console.WriteLine("Gizmos.DrawRay " + from + " " + direction + " " + color); }
	}
}

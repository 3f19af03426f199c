// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// The first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
	}
}

// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// No physics runs: contacts are what the engine side reports.
	/// </summary>
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D { }

	public class PolygonCollider2D : Collider2D
	{
		private readonly List<Vector2[]> _paths = new List<Vector2[]> { new Vector2[0] };

		public int pathCount
		{
			get { return _paths.Count; }
			set
			{
				while (_paths.Count > value)
					_paths.RemoveAt(_paths.Count - 1);
				while (_paths.Count < value)
					_paths.Add(new Vector2[0]);
			}
		}

		public Vector2[] GetPath(int index) { return (Vector2[])_paths[index].Clone(); }
		public void SetPath(int index, Vector2[] points) { _paths[index] = (Vector2[])points.Clone(); }
	}
}

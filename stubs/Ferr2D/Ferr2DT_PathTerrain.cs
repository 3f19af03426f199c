// Stand-in for the Ferr2D path terrain: only what the game's scripts call. Not Ferr2D itself.
using System.Collections.Generic;
using UnityEngine;

public class Ferr2DT_PathTerrain : MonoBehaviour
{
	public bool createCollider = true;
	public bool splitCorners = true;
	/// <summary>
	/// The terrain's path, local to its object.
	/// </summary>
	public List<Vector2> pathPoints = new List<Vector2>();

	/// <summary>
	/// Gives the object's PolygonCollider2D one path: the path points.
	/// </summary>
	public void RecreateCollider()
	{
		PolygonCollider2D collider = GetComponent<PolygonCollider2D>() ?? gameObject.AddComponent<PolygonCollider2D>();
		collider.pathCount = 1;
		collider.SetPath(0, pathPoints.ToArray());
	}
}

using UnityEngine;

/// <summary>
/// A character's mover and what it touches.
/// </summary>
public class Controller2D : MonoBehaviour
{
	/// <summary>
	/// A value, so a copy keeps the flags of its frame.
	/// </summary>
	public struct CollisionInfo
	{
		public bool above, below;
		public bool left, right;
		public bool belowOld;
		public bool stuck;
		public bool atLedge;
		public bool climbingSlope;
		public bool descendingSlope;
		public Collider2D belowCollider;
	}

	public CollisionInfo collisions;

	/// <summary>
	/// Moves with a platform; standing on it makes the platform what is below.
	/// </summary>
	public void MoveByPlatform(Vector2 move, Collider2D platform, bool standingOnPlatform)
	{
		transform.position += (Vector3)move;
		if (standingOnPlatform)
		{
			collisions.below = true;
			collisions.belowCollider = platform;
		}
	}
}

using UnityEngine;

namespace Egg.Characters.Objects
{
	/// <summary>
	/// A closed path through the positions of its children, in order.
	/// </summary>
	public class PatrolPath : MonoBehaviour
	{
		/// <summary>
		/// The position at a distance along the loop from its first point.
		/// </summary>
		public Vector3 GetPositionAt(float distance)
		{
			float length = GetLength();
			if (length <= 0)
				return Point(0);

			distance %= length;
			if (distance < 0)
				distance += length;

			for (int i = 0; ; i++)
			{
				float segment = Vector3.Distance(Point(i), Point(i + 1));
				if (distance <= segment)
					return Point(i) + (Point(i + 1) - Point(i)) * (segment > 0 ? distance / segment : 0);
				distance -= segment;
			}
		}

		/// <summary>
		/// Moves pathPosition on by distance, wrapping round the loop, and gives the position there.
		/// </summary>
		public void GetNextPosition(ref float pathPosition, float distance, out Vector3 position)
		{
			float length = GetLength();
			pathPosition = length > 0 ? (pathPosition + distance) % length : 0;
			position = GetPositionAt(pathPosition);
		}

		private float GetLength()
		{
			float length = 0;
			for (int i = 0; i < transform.childCount; i++)
				length += Vector3.Distance(Point(i), Point(i + 1));
			return length;
		}

		private Vector3 Point(int index)
		{
			return transform.GetChild(index % transform.childCount).position;
		}
	}
}

using System;
using UnityEngine;

namespace SollaVik
{
	public static class GeometryHelper
	{
		/// <summary>
		/// Moves each corner outward by distance, along the mean outward normal of its two edges,
		/// whatever the winding, then maps it.
		/// </summary>
		public static Vector2[] ExtrudePolygon(Vector2[] points, float distance, Func<Vector2, Vector2> map)
		{
			int count = points.Length;
			float area = 0;
			for (int i = 0; i < count; i++)
			{
				Vector2 a = points[i], b = points[(i + 1) % count];
				area += a.x * b.y - b.x * a.y;
			}
			// Counter-clockwise polygons have positive area and their outward normals point right
			// of each edge.
			float side = area >= 0 ? 1f : -1f;

			Vector2[] result = new Vector2[count];
			for (int i = 0; i < count; i++)
			{
				Vector2 prev = points[(i + count - 1) % count], point = points[i], next = points[(i + 1) % count];
				Vector2 normal = OutwardNormal(prev, point, side) + OutwardNormal(point, next, side);
				result[i] = map(point + normal.normalized * distance);
			}
			return result;
		}

		private static Vector2 OutwardNormal(Vector2 from, Vector2 to, float side)
		{
			Vector2 edge = (to - from).normalized;
			return new Vector2(edge.y, -edge.x) * side;
		}
	}
}

/*
 * Equality comparer for Vector2 keys that uses Vector2's == operator and its own hash, through one
 * shared instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Egg {
	public class Vector2Comparer : IEqualityComparer<Vector2> {
		public static Vector2Comparer Instance = new Vector2Comparer();
		public bool Equals(Vector2 x, Vector2 y) { return x == y; }
		public int GetHashCode(Vector2 obj) { return obj.GetHashCode(); }
	}
}

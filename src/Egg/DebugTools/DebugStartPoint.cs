/*
 * Empty marker component for finding a debug start position.
 */
using UnityEngine;

namespace Egg.DebugTools {
	public class DebugStartPoint : MonoBehaviour {
	}
}

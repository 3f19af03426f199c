/*
 * Logs the distance to another transform every frame.
 */
using UnityEngine;

public class DebugDistLogger : MonoBehaviour {
	public Transform other;

	/// <summary>
	/// Runs after all Update calls and needs other to be assigned in the inspector.
	/// </summary>
	void LateUpdate () {
		D.Log("Dist: " + Vector3.Distance(transform.position, other.position));
	}

}

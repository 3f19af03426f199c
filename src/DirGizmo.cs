/*
 * Draws a green one-unit gizmo ray along the object's local right axis.
 */
using UnityEngine;

public class DirGizmo : MonoBehaviour {
	void OnDrawGizmos() {
		Gizmos.color = Color.green;
		Gizmos.DrawRay(transform.position, transform.right);
	}
}

/*
 * Places this object at the target's x and y times Scale plus Offsett, keeping z; target x 10,
 * scale 0.5, offset 2 gives 7.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Paralaxer : MonoBehaviour 
{
	public Transform target;
	public Vector2 Scale;
	public Vector2 Offsett;

	public void UpdatePosition()
	{
		if (target == null) {
			return;
		}
		
		transform.position = new Vector3(
			target.position.x * Scale.x + Offsett.x,
			target.position.y * Scale.y + Offsett.y,
			transform.position.z
		);
	}
	
}

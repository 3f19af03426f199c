/*
 * On each camera-moved message, moves to the main camera's x and y and then updates every
 * Paralaxer under its parent, inactive ones included.
 */
using UnityEngine;
using SollaVik;
using Egg.Messages;

public class ParalaxTarget : MonoBehaviour
{
	private Paralaxer[]parallaxLayers;
	public Camera camTarget;

	public void Awake()
	{
		Messenger.AddListener<NCameraMoved>(UpdatePosition);
	}
	
	void UpdatePosition (NCameraMoved msg) {
		Vector3 camPos = Camera.main.transform.position;
		// The two-argument Vector3 sets z to 0.
		transform.position = new Vector3(camPos.x,camPos.y);
		UpdateParallaxLayers();
	}
	
	void UpdateParallaxLayers(bool refreshLayers = false)
	{
		if(parallaxLayers == null || refreshLayers) {
			// Found on the first update and cached afterwards.
			parallaxLayers = transform.parent.GetComponentsInChildren<Paralaxer>(true);
		}
		
		if(parallaxLayers == null || parallaxLayers.Length == 0) {
			return;
		}

		int count = parallaxLayers.Length;
		for (int i = 0; i < count; i++)
		{
			parallaxLayers[i].UpdatePosition();
		}
	}
}

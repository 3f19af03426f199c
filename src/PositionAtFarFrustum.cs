/*
 * On each camera-moved message, puts this object just inside the near or far clip plane of the
 * active camera and scales it to the view.
 */
using UnityEngine;
using SollaVik;
using Egg.Messages;

[ExecuteInEditMode]
public class PositionAtFarFrustum : MonoBehaviour
{
	public bool isNearPlane;

	private Camera cam;
	
	private void Start() {
		Messenger.AddListener<NCameraMoved>(OnCamPosChange);
	}

	private void OnCamPosChange (NCameraMoved msg) {
			UpdatePlane();
	}
	
	private void UpdatePlane()
	{
		// Falls back to the main camera when none is cached or the cached one is inactive.
		if(cam == null || !cam.gameObject.activeInHierarchy) {
			cam = Camera.main;
		}
		
		
		float distance;
		
		if(isNearPlane) {
			distance = cam.nearClipPlane + .01f; // add .01 to avoid z fighting 
		} else {
			distance = cam.farClipPlane - .01f; // subtract .01 to avoid z fighting 
		}

		// Placed along the camera's forward axis at the chosen clip distance.
		transform.position = cam.transform.position + cam.transform.forward * distance;
		
		if(cam.orthographic) {
			// orthographic camera
			float cameraH = cam.orthographicSize * 2.0f;
			// Orthographic size 5 gives height 10; at 1920×1080 the width is about 17.78, so the
			// scale is (1.78, 0, 1).
			float cameraW = cameraH * Screen.width / Screen.height;
			
			transform.localScale = new Vector3 (cameraW, 0, cameraH)/10.0f;
		} else {
			// perspective camera
			
			float h= Mathf.Tan (cam.fieldOfView * Mathf.Deg2Rad * 0.5f) * distance * 2;
			
			// A 60° field of view at distance 100 gives h about 115.5; with aspect 16/9 the scale
			// is about (20.5, 0, 11.5).
			transform.localScale = new Vector3(h*cam.aspect,0,h)/10.0f;
		}
	}
}

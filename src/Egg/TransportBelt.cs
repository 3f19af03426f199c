/*
 * Conveyor that carries any Controller2D standing in its trigger. At start it builds the trigger
 * polygon from a child Ferr2D terrain's collider, extruded by triggerExtrusion and mapped into
 * this object's local space. Enter and exit events keep a list of passengers without duplicates,
 * LateUpdate moves each one by passengerMovement scaled by frame time, and Respawn empties the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using SollaVik;

namespace Egg
{
	[RequireComponent(typeof(PolygonCollider2D))]
	public class TransportBelt : ExposedBehaviour, IRespawnable
	{
		[ExposeProperty]
		public int passengerCount { get { return passengers.Count; } }
		
		public Collider2D platformCollider;
		
		private PolygonCollider2D passengerTrigger;
		public Vector2 passengerMovement;
		public float triggerExtrusion = 0.5f;

		List<Controller2D> passengers = new List<Controller2D>(5);
		
		private void Start ( )
		{
			// The layer is set by name; an unknown name gives -1.
			gameObject.layer = LayerMask.NameToLayer ("Objects/MovingPlatform");
			SetupPassengerTrigger();
		}

		[Button(ButtonAttribute.Mode.Allways)]
		private void SetupPassengerTrigger()
		{
			passengerTrigger = GetComponent<PolygonCollider2D>();
			passengerTrigger.isTrigger = true;
			
			Ferr2DT_PathTerrain ter = GetComponentInChildren<Ferr2DT_PathTerrain>();
			
			// Without a terrain child that creates a collider there is no path to copy, so the
			// existing trigger shape is left as is.
			if(ter == null || !ter.createCollider) {
				D.Warn("Unable to autoGenerate passengerTrigger",this);
				return;
			}
			
			
			bool prevSplitSetting = ter.splitCorners;
			// Corner splitting is turned off while the collider is rebuilt so path 0 holds the
			// outline, then restored after the copy.
			ter.splitCorners = false;
			
			ter.RecreateCollider();
			
			PolygonCollider2D col = ter.GetComponent<PolygonCollider2D>();
			platformCollider = col;
			
			// Each point is mapped from terrain-local space to world space and then into this
			// object's local space, since SetPath expects local coordinates.
			passengerTrigger.SetPath(0,SollaVik.GeometryHelper.ExtrudePolygon(col.GetPath (0),triggerExtrusion, (x) => transform.InverseTransformPoint((Vector2)ter.transform.TransformPoint(x))));
			ter.splitCorners = prevSplitSetting;
		}
		
		private void LateUpdate()
		{
			// A passengerMovement of (2, 0) at a 0.02 s frame moves each passenger by (0.04, 0),
			// against platformCollider.
			MovePassengers(passengerMovement * Time.deltaTime);
		}
		
		private void MovePassengers(Vector2 velocity)
		{
			for (int i = 0; i < passengers.Count; i ++) {
				passengers[i].MoveByPlatform(velocity,platformCollider,true);
			}
		}
		
		private void OnTriggerEnter2D(Collider2D other)
		{
			Controller2D controller = other.GetComponent<Controller2D>();
			
			if(controller == null) {
				return;
			}
			
			if(!passengers.Contains(controller)) {
				passengers.Add(controller);
			}
		}
		
		private void OnTriggerExit2D(Collider2D other)
		{
			Controller2D controller = other.GetComponent<Controller2D>();
			
			if(controller == null) {
				return;
			}
			
			if(passengers.Contains(controller)) {
				passengers.Remove(controller);
			}
		}
		
		public void Respawn()
		{
			passengers.Clear();
		}
	}
}

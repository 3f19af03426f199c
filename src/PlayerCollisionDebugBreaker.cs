/*
 * Pauses the editor when the player's collision flags match chosen conditions. Each LateUpdate
 * reads the current collision info from the player controller. While active, it checks every flag
 * against its DebugState and compares it with last frame's values. Then it stores the current info
 * for the next frame.
 */
using UnityEngine;
using Egg.Characters.Player;

public class PlayerCollisionDebugBreaker : MonoBehaviour {

	public bool active = false;

	public DebugState above = DebugState.None;
	public DebugState below = DebugState.None;
	public DebugState left = DebugState.None;
	public DebugState right = DebugState.None;
	public DebugState belowOld = DebugState.None;
	public DebugState stuck = DebugState.None;
	public DebugState atLedge = DebugState.None;
	public DebugState climbingSlope = DebugState.None;
	public DebugState descendingSlope = DebugState.None;

	/// <summary>
	/// Previous frame's flags, needed by the Become_True and Become_False checks.
	/// </summary>
	Controller2D.CollisionInfo lastCollision;

	void LateUpdate () {
		if(PlayerController.instance == null) {
			return;
		}

		Controller2D.CollisionInfo current = PlayerController.instance.controller.collisions;
		if(active) {
			Check(current.above, lastCollision.above, above);
			Check(current.below, lastCollision.below, below);
			Check(current.left, lastCollision.left, left);
			Check(current.right, lastCollision.right, right);
			Check(current.belowOld, lastCollision.belowOld, belowOld);
			Check(current.stuck, lastCollision.stuck, stuck);
			Check(current.atLedge, lastCollision.atLedge, atLedge);
			Check(current.climbingSlope, lastCollision.climbingSlope, climbingSlope);
			Check(current.descendingSlope, lastCollision.descendingSlope, descendingSlope);
		}

		// Updated even while inactive, so that after activation the transition checks compare with
		// the real previous frame.
		lastCollision = current;
	}

	/// <summary>
	/// The Is_ modes break on every frame the flag has that value. The Become_ modes break only on
	/// a change, for example false last frame and true now triggers Become_True. None never breaks.
	/// </summary>
	void Check(bool val, bool last, DebugState state) {
		switch(state) {
			case DebugState.Is_True:
				if(val) {
					Debug.Break();
				}
				break;
			case DebugState.Is_False:
				if(!val) {
					Debug.Break();
				}
				break;
			case DebugState.Become_True:
				if(!last && val) {
					Debug.Break();
				}
				break;
			case DebugState.Become_False:
				if(last && !val) {
					Debug.Break();
				}
				break;
		}
	}

	public enum DebugState {
		None,
		Is_True,
		Is_False,
		Become_True,
		Become_False
	}
}

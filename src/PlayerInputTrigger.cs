/*
 * Sends a left or right input press when a Player-tagged collider enters and a release when it
 * exits, with the left flag choosing the direction. Enter and exit each have their own cooldown of
 * delay seconds.
 */
using UnityEngine;
using SollaVik;
using Egg.Messages;

public class PlayerInputTrigger : MonoBehaviour {
	float dt = 0;
	float ut = 0;
	public bool left = false;
	public float delay = 1f;

	static CTriggerRightInput rightmsg = new CTriggerRightInput();
	static CTriggerLeftInput leftmsg = new CTriggerLeftInput();

	void OnTriggerEnter2D(Collider2D other) {
		if(dt > 0f) {
			return;
		}
		if(!other.CompareTag("Player")) {
			return;
		}

		// Both static messages get the flag, so whichever one is chosen carries the current key
		// state.
		rightmsg.isKeyDown = true;
		leftmsg.isKeyDown = true;
		Message msg = left ? leftmsg : rightmsg;
		Messenger.Dispatch(msg);
		dt = delay;
	}

	void OnTriggerExit2D (Collider2D other) {
		if(ut > 0f) {
			return;
		}
		if(!other.CompareTag("Player")) {
			return;
		}

		rightmsg.isKeyDown = false;
		leftmsg.isKeyDown = false;
		Message msg = left ? leftmsg : rightmsg;
		Messenger.Dispatch(msg);
		ut = delay;
	}

	void Update() {
		dt -= Time.deltaTime;
		ut -= Time.deltaTime;
	}
}

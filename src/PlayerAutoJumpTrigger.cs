/*
 * Sends a jump press when a Player-tagged collider enters the trigger and a release when it exits.
 * Each direction has its own cooldown, set to delay after sending, which blocks repeats until it
 * counts down.
 */
using UnityEngine;
using SollaVik;
using Egg.Messages;

public class PlayerAutoJumpTrigger : MonoBehaviour {
	/// <summary>
	/// Counts down the seconds left before another press or release can be sent.
	/// </summary>
	float dt = 0;
	float ut = 0;
	public float delay = 1f;

	/// <summary>
	/// Shared by all instances, so isKeyDown is set right before each dispatch.
	/// </summary>
	static CTriggerJumpInput msg = new CTriggerJumpInput();

	void OnTriggerEnter2D(Collider2D other) {
		if(dt > 0f) {
			return;
		}
		if(other.gameObject.tag != "Player") {
			return;
		}

		msg.isKeyDown = true;
		Messenger.Dispatch(msg);
		dt = delay;
	}

	void OnTriggerExit2D (Collider2D other) {
		if(ut > 0f) {
			return;
		}
		if(other.gameObject.tag != "Player") {
			return;
		}

		msg.isKeyDown = false;
		Messenger.Dispatch(msg);
		ut = delay;
	}

	void Update() {
		dt -= Time.deltaTime;
		ut -= Time.deltaTime;
	}
}

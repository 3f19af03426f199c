/*
 * Sends a direction-change press when a Player-tagged collider enters the trigger and a release
 * when it exits. Separate enter and exit timers, each reset to delay after sending and reduced
 * every frame, block repeats until they drop to zero or below.
 */
using UnityEngine;
using SollaVik;
using Egg.Messages;

public class PlayerAutoturnTrigger : MonoBehaviour {
	float dt = 0;
	float ut = 0;
	public float delay = 1f;

	/// <summary>
	/// Static message shared by all triggers, with isKeyDown set before each dispatch.
	/// </summary>
	static CTriggerChangeDirectionInput msg = new CTriggerChangeDirectionInput();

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

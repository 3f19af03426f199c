/*
 * When a Player-tagged collider enters, sends a message switching to the configured puke type,
 * then waits delay seconds before it can send again.
 */
using UnityEngine;
using SollaVik;
using Egg.Messages;

public class PlayerPukeTypeTrigger : MonoBehaviour {
	float dt = 0;
	float ut = 0;
	public Egg.Puke.PukeType pukeType;
	public float delay = 1f;

	static CChangePukeType msg = new CChangePukeType();

	void OnTriggerEnter2D(Collider2D other) {
		if(dt > 0f) {
			return;
		}
		if(other.gameObject.tag != "Player") {
			return;
		}

		// The static message is shared by all instances, so its type is set just before each
		// dispatch.
		msg.type = pukeType;
		Messenger.Dispatch(msg);
		dt = delay;
	}

	void Update() {
		dt -= Time.deltaTime;
		ut -= Time.deltaTime;
	}
}

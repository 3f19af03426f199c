/*
 * Lets the inspector's jump checkbox send one jump input message.
 */
using UnityEngine;
using Egg.Messages;
using SollaVik;

public class DebugInputEventSender : MonoBehaviour {
	public bool jump = false;
	public bool turn = false;

	static CTriggerJumpInput jumpmsg = new CTriggerJumpInput();

	void Update () {
		if(jump) {
			// Clearing the flag first makes each tick send exactly one message.
			jump = false;
			Messenger.Dispatch(jumpmsg);
		}
	}
}

/*
 * Fires once when a Player-tagged collider enters the trigger: it raises OnPlayerEnter, announces
 * the secret path with this transform as target, and swaps the sparkle object for the circles.
 * Respawn reverses the swap and re-arms it.
 */
using UnityEngine;
using UnityEngine.Events;
using SollaVik;
using Egg.Messages;

namespace Egg
{
	[RequireComponent(typeof(Collider2D))]
	public class SecretTrigger : MonoBehaviour, IRespawnable
	{
		public UnityEvent OnPlayerEnter;
		public UnityEvent OnRespawn;
		
		
		private bool done;
		
		/// <summary>
		/// One message instance is shared by all triggers, so target is overwritten just before
		/// each dispatch.
		/// </summary>
		private static ASecretPathActivated pathMsg = new ASecretPathActivated();
		

		
		
		[Space()]
		public GameObject Circles;
		public GameObject Sparcles;
		
		[Space()]
		public bool triggerAudio = true;
		
		void OnTriggerEnter2D(Collider2D other)
		{
			if (done) {
				return;
			}
		
			if (!other.gameObject.CompareTag("Player")) {
				return;	
			}
			
			// Set before the event and dispatch, so re-entry during them returns early.
			done = true;
			
			OnPlayerEnter.Invoke();
			
			pathMsg.target = transform;
			Messenger.Dispatch(pathMsg);
			
			Circles.SetActive(true);
			Sparcles.SetActive(false);
		}

		public void Respawn()
		{
			Circles.SetActive(false);
			Sparcles.SetActive(true);
			
			done = false;
			
			OnRespawn.Invoke();
		}
	}
}

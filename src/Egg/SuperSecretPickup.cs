/*
 * Pickup that registers itself as a super-secret element and sends a shared super-secret message
 * when collected. On start it reads the level's save data once the level ID is known, waiting for
 * the game manager if it is not, and grays itself when the secret was already found. Kill plays a
 * destroy animation and guards against running twice.
 */
using UnityEngine;
using SollaVik;
using Egg.Messages;
using Egg.Managers;
using TMPro;

namespace Egg
{
	[RequireComponent(typeof(Collider2D))]
	public class SuperSecretPickup : Pickup
	{
		private static NSuperSecretPickup _pickupMsg = new NSuperSecretPickup();
		
		public TextMeshPro txtLetter;
		private Animator      _animator;


		// Use this for initialization
		protected override void Start()
		{
			base.Start();

            _animator = GetComponent<Animator>();

			//check if super secret collectable 
			if(LoadManager.currentLevel.levelID == null) {
				// A null level ID means the game manager has not loaded yet, so the check is
				// deferred to its loaded message.
				Messenger.AddListener<NGameManagerLoaded>(OnGameManagerLoaded);
			} else {
				OnGameManagerLoaded(null);
			}
			
			if(TextManager.hasLoaded) {
				OnTextLoadComplete(null);
			} else {
				Messenger.AddListener<NTextManagerLoadComplete>(OnTextLoadComplete);
			}
		}
		
		private void OnGameManagerLoaded(NGameManagerLoaded msg)
		{
			// Unsubscribes so the save check runs once per subscription.
			Messenger.RemoveListener<NGameManagerLoaded>(OnGameManagerLoaded);
			
			bool superSecretCollected = SaveManager.GetHasFoundSecret(SaveManager.GetLevelData(LoadManager.currentLevel.levelID, true));
			
			//when the level has loaded check to see if this image has been collected already 
			if (superSecretCollected) {
				//already collected
				_animator.SetTrigger("Gray");
			}
		}
		
		private void OnTextLoadComplete(NTextManagerLoadComplete msg)
		{
		}
		
		protected override void Enable()
		{
			base.Enable();
			
			// Restores full size when re-enabled.
			transform.localScale = Vector3.one;
		}
		
		protected override void DispatchPickup()
		{
            Messenger.Dispatch(_pickupMsg);
		}

        protected override void DispatchRemove()
        {
            
        }

        public override void Kill()
		{
			// Without this guard, a second Kill would rerun base.Kill and retrigger the animation.
			if (_isDead)
			{
				return;
			}
			
			base.Kill();
			
			_animator.SetTrigger("Destroy");
		}

		protected override void RegisterElement()
		{
			// Reuses the base class's register message, tagging it as a super-secret before
			// dispatch.
			_registerMsg.type = CompletionistTypes.SuperSecret;
			Messenger.Dispatch(_registerMsg);
		}
	}
}

/*
 * Base for things the player collects. Start registers the pickup through a shared
 * NRegisterCompletionistElement message, then clears its dead flag. Contact from a Player-tagged
 * collider calls Kill, which marks the pickup dead and then calls the subclass's pickup and remove
 * dispatchers, in that order. Respawn only clears the flag again.
 */
using UnityEngine;
using SollaVik;
using Egg.Managers;
using Egg.Messages;

namespace Egg
{
	/// <summary>
	/// Something the player picks up by touching it. It registers at its start and comes back on
	/// respawn.
	/// </summary>
	public abstract class Pickup : MonoBehaviour, IRespawnable
	{
		/// <summary>
		/// Static, so all pickups share one message; RegisterElement sets its type right before
		/// each dispatch, and an override can send SuperSecret instead.
		/// </summary>
		protected static NRegisterCompletionistElement _registerMsg = new NRegisterCompletionistElement();

		protected bool _isDead;

		#region Unity Methods
		protected virtual void Start()
		{
			RegisterElement();
			Enable();
		}

		private void OnTriggerEnter2D(Collider2D other)
		{
			if (other.CompareTag("Player"))
				Kill();
		}
		#endregion Unity Methods

		#region Public Methods
		public virtual void Kill()
		{
			_isDead = true;
			DispatchPickup();
			DispatchRemove();
		}

		public void Respawn()
		{
			Enable();
		}
		#endregion Public Methods

		#region Protected Methods
		protected virtual void Enable()
		{
			_isDead = false;
		}

		protected abstract void DispatchPickup();

		protected abstract void DispatchRemove();

		protected virtual void RegisterElement()
		{
			_registerMsg.type = CompletionistTypes.Pickup;
			Messenger.Dispatch(_registerMsg);
		}
		#endregion Protected Methods
	}
}

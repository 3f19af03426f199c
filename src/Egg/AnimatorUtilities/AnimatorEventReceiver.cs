/*
 * Turns animation events carrying an AnimatorEvent into a messenger dispatch aimed at a receiver
 * object. When no receiver is set, the receiver falls back to this component's own object.
 */
using SollaVik.Utilities;
using UnityEngine;
using Egg.Messages;
using SollaVik;

namespace Egg.AnimatorUtilities
{
	public class AnimatorEventReceiver : MonoBehaviour
	{
		#region Inspector Vars
		[SerializeField]
		private GameObject _receiver;
		#endregion Inspector Vars

		/// <summary>
		/// One static message is shared by every instance, and its fields are overwritten before
		/// each dispatch.
		/// </summary>
		private static NSimpleAnimatorEvent _animEventMsg = new NSimpleAnimatorEvent();

		#region event Receivers
		public void AnimationEnumEventListener(AnimatorEvent animEvent)
		{
			DispatchEvent(animEvent);
		}
		#endregion

		#region Private Methods
		private void DispatchEvent(AnimatorEvent animEvent)
		{
			_animEventMsg.target = GetReceiver();
			_animEventMsg.animEvent = animEvent;
			Messenger.Dispatch(_animEventMsg, GetReceiver());
		}
		/// <summary>
		/// Caches the fallback, so later calls keep returning the same object.
		/// </summary>
		private GameObject GetReceiver()
		{
			if (_receiver == null)
			{
				_receiver = gameObject;
			}
			return _receiver;
		}
		#endregion
	}
}

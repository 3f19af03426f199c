/*
 * Animator state behaviour that fires configured character events when a state starts and ends.
 * Both go through a CharacterAnimatorEventReceiver on the animator's object, which is added if
 * none exists. The end event fires once per state entry, either when playback passes its first
 * full cycle or on exit, whichever comes first.
 */
using UnityEngine;

namespace Egg.AnimatorUtilities
{
	public class CharacterAnimatorEventStateMachine : StateMachineBehaviour
	{
		#region Inspector Vars
		public CharacterAnimatorEvent animEventOnStart;
		public CharacterAnimatorEvent animEventOnEnd;
		#endregion Inspector Vars

		#region Private Vars
		private CharacterAnimatorEventReceiver _receiver;
		/// <summary>
		/// Reset on entry, and it stops the end event from firing from both OnStateUpdate and
		/// OnStateExit.
		/// </summary>
		private bool _hasEndTriggered;
		#endregion Private Vars

		#region StateMachineBehaviour Methods
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			_hasEndTriggered = false;
			if (animEventOnStart != CharacterAnimatorEvent.None)
			{
				GetReceiver(animator).AnimationEnumEventListener(animEventOnStart);
			}
		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			// normalizedTime counts completed loops plus progress, so 1.02 means the first pass
			// has just finished.
			if (animEventOnEnd != CharacterAnimatorEvent.None && !_hasEndTriggered && stateInfo.normalizedTime > 1f)
			{
				_hasEndTriggered = true;
				GetReceiver(animator).AnimationEnumEventListener(animEventOnEnd);
			}
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			// Covers a state left before reaching normalizedTime 1, for example by an interrupting
			// transition.
			if (animEventOnEnd != CharacterAnimatorEvent.None && !_hasEndTriggered)
			{
				_hasEndTriggered = true;
				GetReceiver(animator).AnimationEnumEventListener(animEventOnEnd);
			}
		}
		#endregion StateMachineBehaviour Methods

		#region Private Methods
		private CharacterAnimatorEventReceiver GetReceiver(Animator animator)
		{
			if (_receiver == null)
			{
				_receiver = animator.GetComponent<CharacterAnimatorEventReceiver>();
				if (_receiver == null)
				{
					// Adding the receiver ensures the events have a dispatcher even on an animator
					// without one set up.
					_receiver = animator.gameObject.AddComponent<CharacterAnimatorEventReceiver>();
				}
			}
			return _receiver;
		}
		#endregion Private Methods
	}
}

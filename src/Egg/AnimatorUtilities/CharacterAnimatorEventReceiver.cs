/*
 * Forwards animation events to the messenger as character animation or audio messages. String
 * events are parsed into CharacterAnimatorEvent values, and enum events are sent as they are.
 * Messages are aimed at a source object, which is the parent Character's object when there is one.
 * When dummy is set, every listener does nothing.
 */
using SollaVik.Utilities;
using UnityEngine;
using Egg.Messages;
using Egg.CharacterController;
using SollaVik;

namespace Egg.AnimatorUtilities
{
	public class CharacterAnimatorEventReceiver : MonoBehaviour
	{
		#region Inspector Vars
		public GameObject source;
		/// <summary>
		/// When true, every listener and DispatchEvent return at once, without dispatching.
		/// </summary>
		public bool dummy;
		#endregion Inspector Vars

		/// <summary>
		/// These static messages are shared by all instances and refilled before each dispatch.
		/// </summary>
		private static NAnimatorEvent _animEventMsg = new NAnimatorEvent();
		private static AAnimatorEvent _audioAnimEventMsg = new AAnimatorEvent();
		private static AAnimatorSimpleEvent _audioAnimSimpleEventMsg = new AAnimatorSimpleEvent();

		#region event Receivers
		public void AnimationEventListener(string value)
		{
			if (dummy)
				return;

			// A string that yields no enum value becomes None, so it is dropped without
			// dispatching.
			CharacterAnimatorEvent animEvent = EnumHelper.GetEnumFromString<CharacterAnimatorEvent>(value) ?? CharacterAnimatorEvent.None;

			if (animEvent != CharacterAnimatorEvent.None)
			{
				DispatchEvent(animEvent);
			}
		}

		public void AnimationEnumEventListener(CharacterAnimatorEvent animEvent)
		{
			if (dummy)
				return;

			DispatchEvent(animEvent);
		}

		public void AudioAnimationEnumEventListener(CharacterAnimatorEvent animEvent)
		{
			if (dummy)
				return;

			// The Character is searched for from the source object upward, and its id is copied
			// into the message.
			_audioAnimEventMsg.character = GetSource().GetComponentInParent<Character>();
			_audioAnimEventMsg.characterID = _audioAnimEventMsg.character.id;
			_audioAnimEventMsg.animEvent = animEvent;
			Messenger.Dispatch(_audioAnimEventMsg, GetSource());
		}

		public void AudioSimpleAnimationEnumEventListener(CharacterAnimatorEvent animEvent)
		{
			if (dummy)
				return;

			_audioAnimSimpleEventMsg.target = GetSource();
			_audioAnimSimpleEventMsg.animEvent = animEvent;
			Messenger.Dispatch(_audioAnimSimpleEventMsg, GetSource());
		}
		#endregion

		#region Private Methods
		private void DispatchEvent(CharacterAnimatorEvent animEvent)
		{
			if (dummy)
				return;
			
			_animEventMsg.target = GetSource();
			_animEventMsg.animEvent = animEvent;
			Messenger.Dispatch(_animEventMsg, GetSource());
		}
		/// <summary>
		/// Resolves the source once and caches it: the parent Character's object first, and
		/// otherwise this object.
		/// </summary>
		private GameObject GetSource()
		{
			if (source == null)
			{
				Character _character = GetComponentInParent<Character>();
				if (_character == null)
				{
					source = gameObject;
				}
				else
				{
					source = _character.gameObject;
				}
			}
			return source;
		}
		#endregion
	}
}

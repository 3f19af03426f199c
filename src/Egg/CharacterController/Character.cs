using UnityEngine;
using Egg.Characters;

namespace Egg.CharacterController
{
	/// <summary>
	/// Base of the player and the enemies: an id and the animator that plays its states.
	/// </summary>
	public class Character : MonoBehaviour
	{
		#region Inspector Vars
		public CharacterID id;
		#endregion Inspector Vars

		protected Animator _animator;
		public Animator animator { get { return _animator; } }

		#region Unity Methods
		protected virtual void Awake()
		{
			// The animator is on this object or on a child.
			_animator = GetComponentInChildren<Animator>(true);
		}
		#endregion Unity Methods

		public void ForceNewState(CharacterStates state)
		{
			_animator.SetTrigger(state.triggerName);
		}
	}
}

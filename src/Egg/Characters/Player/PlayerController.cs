/*
 * Holds the scene's player. Awake stores this object in the static instance and subscribes to puke
 * type changes and to new abilities. A new ability forces the new-ability animator state, then
 * sends the egg's target type as a puke type change, which this object's own listener stores in
 * currentPukeType. Only after that does it send the egg crack message. The level complete methods
 * disable the mover and fire an animator trigger.
 */
using UnityEngine;
using SollaVik;
using Egg.CharacterController;
using Egg.Messages;
using Egg.Puke;

namespace Egg.Characters.Player
{
	/// <summary>
	/// The player: follows every puke type change, and takes the ability of a cracked egg.
	/// </summary>
	public class PlayerController : Character
	{
		public static PlayerController instance;

		private static CChangePukeType _changePukeTypeMsg = new CChangePukeType();
		private static CTriggerAbilityEggCrack _eggCrackMsg = new CTriggerAbilityEggCrack();

		public Controller2D controller;
		public PukeType currentPukeType;

		#region Unity Methods
		protected override void Awake()
		{
			base.Awake();
			instance = this;
			controller = GetComponent<Controller2D>();

			// These are non-persistent, so Messenger drops them at the next dispatch once this
			// component has been destroyed.
			Messenger.AddListener<CChangePukeType>(OnChangePukeType);
			Messenger.AddListener<CTriggerNewPlayerAbility>(OnNewPlayerAbility);
		}
		#endregion Unity Methods

		#region Public Methods
		public void SetMegaChickenLevelComplete()
		{
			controller.enabled = false;
			_animator.SetTrigger("MegaChickenLevelComplete");
		}

		public void SetLevelComplete()
		{
			controller.enabled = false;
			_animator.SetTrigger("LevelComplete");
		}
		#endregion Public Methods

		#region Message Listeners
		private void OnChangePukeType(CChangePukeType msg)
		{
			currentPukeType = msg.type;
		}

		/// <summary>
		/// Takes the egg's puke type, then tells the egg to crack open.
		/// </summary>
		private void OnNewPlayerAbility(CTriggerNewPlayerAbility msg)
		{
			ForceNewState(CharacterStates.GilbertNewAbility);

			_changePukeTypeMsg.type = msg.abilityEnemy.pukeTypeTarget;
			// Dispatch calls listeners directly, so currentPukeType already holds the new type
			// before the crack message goes out.
			Messenger.Dispatch(_changePukeTypeMsg);

			Messenger.Dispatch(_eggCrackMsg);
		}
		#endregion Message Listeners
	}
}

/*
 * Declares the message classes that Messenger carries, grouped as commands, notifications and
 * audio events, each a plain holder of fields. Messenger looks listeners up by the message's exact
 * runtime type, so a message class reaches only listeners added for that class, not those added
 * for its base. Most senders keep one static instance per class and overwrite its fields before
 * each dispatch, so a listener should read the fields during the call rather than keep the
 * message.
 */
using UnityEngine;
using SollaVik;
using Egg.AnimatorUtilities;
using Egg.CharacterController;
using Egg.Characters;
using Egg.Managers;
using Egg.Puke;

namespace Egg.Messages
{
	#region Commands
	public class CSetBucketFilled : Message
	{
		/// <summary>
		/// BucketShell.CheckIfBucketIsFilled does not read this; it decides from
		/// CharacterPukeBucket.HasFillSize.
		/// </summary>
		public int size;
	}

	public class CTriggerJumpInput : Message
	{
		public bool isKeyDown;
	}

	public class CTriggerRightInput : Message
	{
		public bool isKeyDown;
	}

	public class CTriggerLeftInput : Message
	{
		public bool isKeyDown;
	}

	public class CTriggerChangeDirectionInput : Message
	{
		public bool isKeyDown;
	}

	public class CTriggerNewPlayerAbility : Message
	{
		/// <summary>
		/// PlayerController takes this egg's pukeTypeTarget as the player's new puke type.
		/// </summary>
		public AbilityEnemy abilityEnemy;
	}

	public class CTriggerAbilityEggCrack : Message
	{
	}

	public class CChangePukeType : Message
	{
		/// <summary>
		/// PlayerController copies this into currentPukeType. When PlayerController sends a change
		/// itself, it sets this to the egg's target type first.
		/// </summary>
		public PukeType type;
	}

	public class CTriggerPlayerDeath : Message
	{
	}

	public class CSetShieldState : Message
	{
		public bool state;
	}

	public class CRestoreStartPositions : Message
	{
	}
	#endregion Commands

	#region Notifications
	public class NSimpleAnimatorEvent : Message
	{
		public GameObject target;
		public AnimatorEvent animEvent;
	}

	public class NAnimatorEvent : Message
	{
		public GameObject target;
		public CharacterAnimatorEvent animEvent;
	}

	public class NSuperSecretPickup : Message
	{
	}

	/// <summary>
	/// GameManager dispatches this after setting LoadManager.currentLevel, so listeners can already
	/// read the level's ID.
	/// </summary>
	public class NGameManagerLoaded : Message
	{
	}

	public class NTextManagerLoadComplete : Message
	{
	}

	public class NCameraMoved : Message
	{
	}

	public class NPlayerHitPool : Message
	{
		public float surfaceWaveHeight;
		public bool exit;
	}

	/// <summary>
	/// Sent by each pickup at its start, so the completion count knows it.
	/// </summary>
	public class NRegisterCompletionistElement : Message
	{
		/// <summary>
		/// Pickup.RegisterElement sets Pickup here on a shared instance before each dispatch.
		/// </summary>
		public CompletionistTypes type;
	}

	/// <summary>
	/// A puke particle hit a collider.
	/// </summary>
	public class NPukeCollision : Message
	{
		/// <summary>
		/// Filled by PukeSystem.SendCollisionMessage, which reuses one instance for every hit.
		/// </summary>
		public Collider2D collider;
		public Vector3 intersection;
		public Vector3 velocity;
		public Vector3 normal;
		public ParticleSystem system;
	}
	#endregion Notifications

	#region Audio
	public class AAnimatorEvent : Message
	{
		public Character character;
		public CharacterID characterID;
		public CharacterAnimatorEvent animEvent;
	}

	public class AAnimatorSimpleEvent : Message
	{
		public GameObject target;
		public CharacterAnimatorEvent animEvent;
	}

	public class AAuntBulletFire : Message
	{
		public GameObject muzzle;
	}

	public class AAuntStateChanged : Message
	{
		public GameObject aunt;
	}

	public class AAuntSequenceChanged : Message
	{
		public GameObject aunt;
	}

	public class AAuntGlassBreak : Message
	{
		public GameObject aunt;
	}

	public class AAuntFaceBreak : Message
	{
		public GameObject aunt;
	}

	public class AAuntGetHit : Message
	{
		public GameObject aunt;
	}

	public class AAuntDeath : Message
	{
		public GameObject aunt;
	}

	public class ASecretPathActivated : Message
	{
		public Transform target;
	}
	#endregion Audio
}

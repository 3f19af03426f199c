using System;
using UnityEngine;
using SollaVik;
using Egg.Characters.Player;
using Egg.Characters.Ability;
using Egg.Messages;
using Egg.Puke;

namespace Egg.Characters
{
    /// <summary>
    /// Egg enemy that grants an ability. Kill first plays the crack-top state and asks for the
    /// ability. The real kill runs only when the crack message comes back.
    /// </summary>
    public class AbilityEnemy : Enemy
    {
        public PukeType pukeTypeTarget;

        private AbilityKillCollider _killCollider;

        [Utils.ShowIf("isJetpackPuke")]
        public float pukeDuration = 10f;

        public Transform ActivateOnCrackOpenObject;
        public Transform DeactivateOnCrackOpenObject;

        public bool isResettingGameTimer = true;

        /// <summary>
        /// One message instance is shared by every egg. Kill overwrites abilityEnemy before each
        /// dispatch.
        /// </summary>
        static CTriggerNewPlayerAbility _triggerMsg = new CTriggerNewPlayerAbility();

        bool isJetpackPuke
        {
            get
            {
                return pukeTypeTarget == PukeType.Rocket;
            }
        }

        string triggerTarget
        {
            get
            {
                if (pukeTypeTarget == PukeType.AuntBoss)
                {
                    return PukeType.Rainbow.ToString();  //bands together with Rainbow
                }
                return pukeTypeTarget.ToString();
            }
        }

        protected override void Awake()
        {
            isPatrolling = false;

            _killCollider = GetComponentInChildren<AbilityKillCollider>();

			Messenger.AddListener<CChangePukeType> ( OnPukeChange );

            base.Awake ();
        }

        public override void Initialise()
        {
            base.Initialise();

            _animator.SetTrigger("Type" + triggerTarget);   //e.g. "TypeCling"
        }

        /// <summary>
        /// Empty on purpose, so Enemy.Update never runs here. Contact is handled in
        /// OnTriggerEnter2D instead.
        /// </summary>
        protected override void Update()
        {
        }

        private void OnEnable()
        {
            // The animator triggers are only set once Initialise has run.
            if (!_isInitialised)
                return;
            _animator.SetTrigger("Type" + triggerTarget);   //e.g. "TypeCling"
        }

		public override void Respawn (bool resetAnimator)
		{
			base.Respawn (true);

            isPatrolling = true;

            if (ActivateOnCrackOpenObject != null)
                ActivateOnCrackOpenObject.gameObject.SetActive(false);

            if (DeactivateOnCrackOpenObject != null)
                DeactivateOnCrackOpenObject.gameObject.SetActive(true);

            if (_isInitialised)
            {
				if (_collider != null)
                    _collider.enabled = true;
				if (_killCollider != null)
					_killCollider.Respawn();
                if (_animator.isInitialized)
                    _animator.SetTrigger("Type" + triggerTarget);   //e.g. "TypeCling"
            }
        }

        public override void UpdateReferenceObjects(Transform newTarget, Transform oldTarget)
        {
            base.UpdateReferenceObjects(newTarget, oldTarget);

            ActivateOnCrackOpenObject = GetNewTransform(newTarget, oldTarget, ActivateOnCrackOpenObject);
            DeactivateOnCrackOpenObject = GetNewTransform(newTarget, oldTarget, DeactivateOnCrackOpenObject);
        }

        public override void Kill()
        {
			if (_isDead)
				return;
			
			_collider.enabled = false;
			if (ActivateOnCrackOpenObject != null)
				ActivateOnCrackOpenObject.gameObject.SetActive(true);
			if (DeactivateOnCrackOpenObject != null)
				DeactivateOnCrackOpenObject.gameObject.SetActive(false);

            // disabled collider, trigger the crack state and wait for callback before doing actual kill
            ForceNewState(CharacterStates.AbilityEggCrackTop);
            // The listener is added per kill and removed in OnAbilityEggCrack, so each crack reply
            // is handled once.
            Messenger.AddListener<CTriggerAbilityEggCrack>(OnAbilityEggCrack);

            // give abilities on player

            _triggerMsg.abilityEnemy = this;
            // The crack listener is registered before this dispatch, so a reply sent in response
            // to it is not missed.
            Messenger.Dispatch(_triggerMsg);
        }

        void OnAbilityEggCrack(CTriggerAbilityEggCrack msg)
        {
            // Unregister first so that later crack messages don't re-run the kill for this egg.
            Messenger.RemoveListener<CTriggerAbilityEggCrack>(OnAbilityEggCrack);

            ForceNewState(CharacterStates.AbilityEggCrackBody);

            base.Kill(); // then proceed with actual kill
        }

		// Called whenever the player's puke type changes. Respawns a dead egg
		// unless the new type is this egg's own ability.
		void OnPukeChange ( CChangePukeType msg )
		{
            //dont respawn if we're collecting ourselves - alive
            if (msg.type == pukeTypeTarget)
			{
				// An egg whose own ability was just taken stays as it is.
				return;
			}
			// Live eggs need nothing. Only cracked eggs come back when the player switches
			// ability.
			if (IsDead == false)
			{
				return;
			}

			// Respawn it. Seems to be enough.
			Respawn ();
		}
		
		//ability enemies dont have states, and therefore don't run their
        //attack calls (set in Enemy.Update)
        //Instead, use a trigger
        protected override void OnTriggerEnter2D(Collider2D other)
        {
            if (!other.CompareTag(PLAYER_TAG)) return;

            // Touching the egg only kills it while the player has the Rocket puke type.
            if ( PlayerController.instance.currentPukeType != PukeType.Rocket )
                { return; }

            Kill();
        }
    }
}

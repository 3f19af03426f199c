using UnityEngine;
using SollaVik;
using Egg.CharacterController;
using Egg.Messages;

namespace Egg.Characters
{
	/// <summary>
	/// Base of every enemy: a live enemy that a player touches kills the player. Respawn puts it back
	/// where it woke up, alive.
	/// </summary>
	public abstract class Enemy : Character, IRespawnable
	{
		public const string PLAYER_TAG = "Player";

		private static CTriggerPlayerDeath _playerDeathMsg = new CTriggerPlayerDeath();

		#region Protected Vars
		protected Collider2D _collider;
		protected Controller2D _controller;
		protected Vector3 awakePosition;
		protected bool _isInitialised;
		protected bool _isDead;
		protected bool isPatrolling;
		#endregion Protected Vars

		public bool IsDead { get { return _isDead; } }

		#region Unity Methods
		protected override void Awake()
		{
			base.Awake();
			_collider = GetComponent<Collider2D>();
			_controller = GetComponent<Controller2D>();
			awakePosition = transform.position;
		}

		protected virtual void Start()
		{
			Initialise();
		}

		protected abstract void Update();

		protected virtual void OnTriggerEnter2D(Collider2D other)
		{
			if (_isDead || !other.CompareTag(PLAYER_TAG))
				return;
			Messenger.Dispatch(_playerDeathMsg);
		}
		#endregion Unity Methods

		#region Public Methods
		public virtual void Initialise()
		{
			_isInitialised = true;
		}

		public virtual void Respawn()
		{
			Respawn(false);
		}

		public virtual void Respawn(bool resetAnimator)
		{
			transform.position = awakePosition;
			if (resetAnimator && _animator != null)
				_animator.Rebind();
			Enable();
		}

		public virtual void Kill()
		{
			_isDead = true;
		}

		/// <summary>
		/// Points the references that lie under oldTarget at their copies under newTarget.
		/// </summary>
		public virtual void UpdateReferenceObjects(Transform newTarget, Transform oldTarget)
		{
			if (_animator != null)
				_animator = GetNewTransform(newTarget, oldTarget, _animator.transform).GetComponent<Animator>();
		}
		#endregion Public Methods

		#region Protected Methods
		protected virtual void Enable()
		{
			_isDead = false;
			enabled = true;
		}

		/// <summary>
		/// The transform at t's path under newTarget when t lies under oldTarget, else t.
		/// </summary>
		protected Transform GetNewTransform(Transform newTarget, Transform oldTarget, Transform t)
		{
			string path = null;
			for (Transform current = t; current != null; current = current.parent)
			{
				if (current == oldTarget)
					return path == null ? newTarget : newTarget.Find(path);
				path = path == null ? current.name : current.name + "/" + path;
			}
			return t;
		}
		#endregion Protected Methods
	}
}

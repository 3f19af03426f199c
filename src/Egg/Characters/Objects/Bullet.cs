using System;
using SollaVik;
using Egg.Messages;
using UnityEngine;

namespace Egg.Characters.Objects
{
	/// <summary>
	/// A boss bullet: flies along its right at its speed from Begin until Kill hands it back, which
	/// touching anything or outliving its lifetime does. Touching the player kills the player.
	/// </summary>
	public class Bullet : MonoBehaviour
	{
		public float speed = 5f;
		/// <summary>
		/// Seconds of flight from Begin.
		/// </summary>
		public float lifetime = 1f;

		/// <summary>
		/// Set by whoever spawned it, to take it back.
		/// </summary>
		public Action<Bullet> OnDespawn;

		private static CTriggerPlayerDeath _playerDeathMsg = new CTriggerPlayerDeath();

		private bool _isFlying;
		private float _flightTime;

		#region Unity Methods
		private void Update()
		{
			if (!_isFlying)
				return;
			transform.position += transform.right * speed * Time.deltaTime;
			_flightTime += Time.deltaTime;
			if (_flightTime >= lifetime)
				Kill();
		}

		private void OnTriggerEnter2D(Collider2D other)
		{
			Kill();
			if (other.CompareTag(Enemy.PLAYER_TAG))
				Messenger.Dispatch(_playerDeathMsg);
		}
		#endregion Unity Methods

		public void Begin()
		{
			_isFlying = true;
			_flightTime = 0;
		}

		public void Kill()
		{
			_isFlying = false;
			if (OnDespawn != null)
				OnDespawn(this);
		}
	}
}

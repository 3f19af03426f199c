using UnityEngine;

namespace Egg.Characters.Ability
{
	/// <summary>
	/// The ability egg's top: a player landing on it cracks the egg once, until it is respawned.
	/// </summary>
	public class AbilityKillCollider : MonoBehaviour
	{
		private AbilityEnemy _abilityEnemy;
		private bool _isArmed = true;

		#region Unity Methods
		private void Awake()
		{
			_abilityEnemy = GetComponentInParent<AbilityEnemy>();
		}

		private void OnTriggerEnter2D(Collider2D other)
		{
			if (!_isArmed || !other.CompareTag(Enemy.PLAYER_TAG))
				return;

			_isArmed = false;
			_abilityEnemy.Kill();
		}
		#endregion Unity Methods

		public void Respawn()
		{
			_isArmed = true;
		}
	}
}

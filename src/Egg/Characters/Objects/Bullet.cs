using System;
using UnityEngine;

namespace Egg.Characters.Objects
{
	/// <summary>
	/// A boss bullet: flies along its right at its speed from Begin until Kill hands it back.
	/// </summary>
	public class Bullet : MonoBehaviour
	{
		public float speed = 5f;

		/// <summary>
		/// Set by whoever spawned it, to take it back.
		/// </summary>
		public Action<Bullet> OnDespawn;

		private bool _isFlying;

		#region Unity Methods
		private void Update()
		{
			if (_isFlying)
				transform.position += transform.right * speed * Time.deltaTime;
		}
		#endregion Unity Methods

		public void Begin()
		{
			_isFlying = true;
		}

		public void Kill()
		{
			_isFlying = false;
			if (OnDespawn != null)
				OnDespawn(this);
		}
	}
}

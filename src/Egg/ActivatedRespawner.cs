/*
 * Sets the object's active state to a configured value at Start and again on every respawn.
 */
using UnityEngine;

namespace Egg {
	public class ActivatedRespawner : MonoBehaviour, IRespawnable {

		#region Inspector Vars
		/// <summary>
		/// Active state the object is reset to both at Start and on Respawn.
		/// </summary>
		[SerializeField]
		private bool awakeActive;
		#endregion Inspector Vars

		#region Unity Methods
		private void Start () {
			gameObject.SetActive( awakeActive );
		}
		#endregion Unity Methods

		#region IRespawnable Methods
		public void Respawn () {
			gameObject.SetActive( awakeActive );
		}
		#endregion IRespawnable Methods
	}
}

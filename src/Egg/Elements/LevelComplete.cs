/*
 * Completes the level on the first contact from a Player-tagged collider, and the flag ignores
 * every later contact. The coroutine then stops input, plays the player's level complete state and
 * shows the score panel among the UI's children.
 */
using System.Collections;
using UnityEngine;
using Egg.Characters.Player;
using Egg.Player;
using Egg.UI;
using Egg.UI.Panels;

namespace Egg.Elements
{
	/// <summary>
	/// The level's end: the first player to enter completes the level.
	/// </summary>
	public class LevelComplete : MonoBehaviour
	{
		private bool _isComplete;

		#region Unity Methods
		private void OnTriggerEnter2D(Collider2D other)
		{
			if (_isComplete || !other.CompareTag("Player"))
				return;

			_isComplete = true;
			StartCoroutine(CompleteLevel());
		}
		#endregion Unity Methods

		protected virtual IEnumerator CompleteLevel()
		{
			PlayerInputController.instance.isAcceptingInput = false;
			PlayerController.instance.SetLevelComplete();
			UIController.instance.Show<ScorePanel>();
			yield break;
		}
	}
}

/*
 * Boss level ending: it stops player input, opens an animator, waits four seconds, then marks the
 * level complete and shows the score panel.
 */
using Egg.Characters.Player;
using Egg.Elements;
using UnityEngine;

namespace Egg
{

	[RequireComponent(typeof(BoxCollider2D))]
	public class ChickenLegsBossLevelComplete : LevelComplete
	{
		public Animator chickenAss;

		protected override System.Collections.IEnumerator CompleteLevel()
		{
			Egg.Player.PlayerInputController.instance.isAcceptingInput = false;
			chickenAss.SetTrigger("Open");
			PlayerController.instance.SetMegaChickenLevelComplete();

			// Fixed pause between the opening sequence and the level-complete state.
			yield return new WaitForSeconds(4f);

			PlayerController.instance.SetLevelComplete();
			UI.UIController.instance.Show<UI.Panels.ScorePanel>();
		}
	}
}

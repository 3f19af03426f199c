/*
 * Calls Respawn on every respawnable component found under respawnZoneParent, inactive ones
 * included, each time a restore-start-positions message arrives; with no parent assigned, the
 * message is ignored.
 */
using UnityEngine;
using SollaVik;
using Egg.Managers;
using Egg.Messages;
using Egg.Utils;

namespace Egg
{
	public class Respawner : MonoBehaviour
	{
		public Transform respawnZoneParent;
		private IRespawnable[] respawnables;

		private void Start()
		{
			Messenger.AddListener<CRestoreStartPositions>(Respawn);
			
			if (respawnZoneParent != null)
			{
				// Collected once here, so respawnables added under the parent later are not
				// reached.
				respawnables = respawnZoneParent.GetComponentsInChildren<IRespawnable>(true);
			}
		}
	
		private void Respawn(CRestoreStartPositions msg)
		{
			if (respawnables == null)
			{
				return;
			}
			
			for (int i = 0; i < respawnables.Length; i++)
			{
				respawnables[i].Respawn();
			}
		}
	}
}

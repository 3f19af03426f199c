/*
 * Relays a Player-tagged collider entering this trigger to the chase script's collisionDetect,
 * only when it has a BodyCollider on an active object.
 */
using UnityEngine;
using Egg.Characters;

public class MegaChickenBossCollider : MonoBehaviour
{
	public MegaChickenBossChase megaChickenBossChaseScript;

	void OnTriggerEnter2D(Collider2D col)
	{
		if (!col.gameObject.CompareTag("Player"))
		{
			return;
		}

		BodyCollider bc = col.GetComponent<BodyCollider>();
		if ((bc==null)||(!bc.gameObject.activeSelf))
		{
			return;
		}

		megaChickenBossChaseScript.collisionDetect();
	}
}

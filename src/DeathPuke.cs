/*
 * Applies the death material from the game manager's puke database entry for the given puke type
 * to every particle renderer under the particle system and to each splash sprite.
 */
using Egg.Managers;
using Egg.Puke;
using UnityEngine;

public class DeathPuke: MonoBehaviour {
	public Animator animator;
	public ParticleSystem particles;
	public SpriteRenderer[] splashes;

	public void SetPukeType(PukeType pukeType)
	{
		Material deathMat = GameManager.instance.pukeDatabase[pukeType].deathMaterial;
		
		foreach (var psr in particles.GetComponentsInChildren<ParticleSystemRenderer>())
		{
			psr.material = deathMat;
		}
		
		foreach (var splash in splashes)
		{
			splash.material = deathMat;
		}
	}
}

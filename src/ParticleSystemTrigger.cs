/*
 * Holds the particle system and its children paused until triggered; activation plays them and
 * respawn pauses them again.
 */
using UnityEngine;
using Egg;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleSystemTrigger : MonoBehaviour, IRespawnable, ITriggerable
{
	private ParticleSystem p;

	private void Start()
	{
		p = GetComponent<ParticleSystem>();
		p.playOnAwake = false;
		p.Pause(true);
	}

	public void ActivateTrigger()
	{
		p.Play(true);
	}
	
	public void Respawn()
	{
		p.Pause(true);
	}
}

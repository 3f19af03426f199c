using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Egg.Game;
using Egg.Managers;
using Framework.Utils;

namespace Puke
{
	/// <summary>
	/// Puke system backed by a particle hierarchy. Collisions are reported from mainSystem only.
	/// </summary>
	public class ParticlePukeSystem: PukeSystem
	{
		public ParticleSystem mainSystem;
		private ParticleSystem[] systems;

		public bool lowQualityCollisions;

		List<ParticleCollisionEvent> collisionEvents = new List<ParticleCollisionEvent>(20);

		private void Awake()
		{
			// On awake find the particle systems in the attached particle hierarchy
			systems = mainSystem.GetComponentsInChildren<ParticleSystem>();
			
			// if main system is not equal to the atttached game object then add the collision reactor to the main system
			if (mainSystem.gameObject != gameObject)
			{
				// Unity sends OnParticleCollision only to scripts on the particle system's own
				// object, so a relay is needed when mainSystem lives elsewhere.
				var reactor = mainSystem.gameObject.AddComponent<PukeCollisionReactor>();
				
				reactor.OnParticleCollide += OnParticleCollision;
			}
		}

		public override void SetQuality(QualityManager.DeviceQuality dq)
		{
			// if device quality is below achromatic, use medium quality particle collisions.
			var collisionQuality = dq >= QualityManager.DeviceQuality.Achromatic ? 
				ParticleSystemCollisionQuality.High :
				ParticleSystemCollisionQuality.Medium;
			
			// The enum rises as quality falls, so ++ drops one step: High to Medium, Medium to
			// Low.
			if (lowQualityCollisions)
			{
				collisionQuality++;
			}
	
			// set the collision quality on all attached particle systems
			for (var i = 0; i < systems.Length; i++)
			{
				// The module is a handle into the system, so setting it on this local copy
				// applies.
				var collision = systems[i].collision;
				collision.quality = collisionQuality;
			}
		}

		public override void SetCollisionMask(LayerMask mask)
		{
			for (var i = 0; i < systems.Length; i++)
			{
				var collision = systems[i].collision;
				collision.collidesWith = mask;
			}
		}			

		void OnParticleCollision(GameObject other)
		{
			// clear any residual data
			collisionEvents.Clear();
			
			// get the collision events from the main system
			mainSystem.GetCollisionEvents(other, collisionEvents);
			
			// foreach collision event in the collisionevents:
			for (int i = 0, count = collisionEvents.Count; i < count; i ++)
			{
				// Events without a collider are skipped. The rest are cast to Collider2D.
				ParticleCollisionEvent evt = collisionEvents[i];
				
				// If the collision has no collider component
				if (evt.colliderComponent == null) 
				{
					continue;
				}
				
				// Send a collision event 
				SendCollisionMessage((Collider2D)evt.colliderComponent, evt.intersection, evt.velocity, evt.normal, mainSystem);
			}
		}
		
		public override void StartPuke()
		{
			// if not puking 
			if (!_isPuking)
			{
				// play main system
				mainSystem.Play(true);
			}

			// call base start puke
			base.StartPuke();
		}

		public override void EndPuke()
		{			
			// if is puking:
			if (_isPuking)
			{
				// stop main system
				mainSystem.Stop(true);
			}
			// call base end puke
			base.EndPuke();
		}

		public override void Reset()
		{
			// Removes live particles without changing the puking state.
			mainSystem.Clear(true);
		}
	}
	
	/// <summary>
	/// Relays particle collisions from mainSystem's object to ParticlePukeSystem.
	/// </summary>
	public class PukeCollisionReactor : MonoBehaviour
	{
		/// <summary>
		/// Defaults to a no-op, so invoking it needs no null check.
		/// </summary>
		public System.Action<GameObject> OnParticleCollide = (o) => { };
		
		private void OnParticleCollision(GameObject other)
		{
			OnParticleCollide (other);
		}		
	}
}

// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds particles; they don't move by themselves. Collision events are handed in by the
	/// engine side.
	/// </summary>
	public class ParticleSystem : Component
	{
		private List<Particle> _particles = new List<Particle>();
		internal readonly Dictionary<GameObject, List<ParticleCollisionEvent>> collisionEvents = new Dictionary<GameObject, List<ParticleCollisionEvent>>();
		internal ParticleSystemCollisionQuality _quality;
		internal LayerMask _collidesWith = -1;

		/// <summary>
		/// Nothing reads this, so unlike Unity, where a set playOnAwake starts the system as it
		/// wakes, isPlaying stays false until Play.
		/// </summary>
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public int particleCount { get { return _particles.Count; } }
		public CollisionModule collision { get { return new CollisionModule(this); } }

		public struct Particle
		{
			public Vector3 position;
			public Vector3 velocity;
			public float size;
			public Color startColor;
		}

		/// <summary>
		/// A handle: what is set on it is set on the system.
		/// </summary>
		public struct CollisionModule
		{
			private readonly ParticleSystem _system;

			internal CollisionModule(ParticleSystem system) { _system = system; }

			public ParticleSystemCollisionQuality quality { get { return _system._quality; } set { _system._quality = value; } }
			public LayerMask collidesWith { get { return _system._collidesWith; } set { _system._collidesWith = value; } }
		}

		public int GetParticles(Particle[] particles)
		{
			int count = System.Math.Min(particles.Length, _particles.Count);
			_particles.CopyTo(0, particles, 0, count);
			return count;
		}

		public void SetParticles(Particle[] particles, int size) { _particles = new List<Particle>(particles[..size]); }

		public void Emit(int count)
		{
			for (int i = 0; i < count; i++)
				_particles.Add(new Particle { position = transform.position, size = 1f, startColor = new Color(1, 1, 1) });
		}

		public void Play(bool withChildren = true) { ForEach(withChildren, s => { s.isPlaying = true; s.isPaused = false; }); }
		public void Pause(bool withChildren = true) { ForEach(withChildren, s => { s.isPlaying = false; s.isPaused = true; }); }
		public void Stop(bool withChildren = true) { ForEach(withChildren, s => { s.isPlaying = false; s.isPaused = false; }); }
		public void Clear(bool withChildren = true) { ForEach(withChildren, s => s._particles.Clear()); }

		public int GetCollisionEvents(GameObject other, List<ParticleCollisionEvent> events)
		{
			if (collisionEvents.TryGetValue(other, out List<ParticleCollisionEvent> found))
				events.AddRange(found);
			return found == null ? 0 : found.Count;
		}

		private void ForEach(bool withChildren, System.Action<ParticleSystem> action)
		{
			foreach (ParticleSystem system in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
				action(system);
		}
	}

	/// <summary>
	/// The value rises as the quality falls.
	/// </summary>
	public enum ParticleSystemCollisionQuality
	{
		High,
		Medium,
		Low
	}

	public struct ParticleCollisionEvent
	{
		public Component colliderComponent;
		public Vector3 intersection;
		public Vector3 velocity;
		public Vector3 normal;
	}
}

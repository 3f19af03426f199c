using UnityEngine;

/// <summary>
/// Pulls nearby particles together and grows them by closeness.
/// </summary>
[ExecuteInEditMode]
public class ParticleAttraction : MonoBehaviour
{
	public float Distance;
	public float Strength;
	public float Growth;
	public float MinSize;
	public float MaxSize;

	
	private ParticleSystem _ps;
	private ParticleSystem.Particle[] _particles;
	private int _particleCount;

	private Vector3 between;
	private Vector3 force;
	private float distanceFactor;
	private float distance;
	private float size;
	private float squareDistance;

	public int MaxIntegerDistance = 50;

	private void Start() 
	{
		_ps = GetComponent<ParticleSystem> ();
		D.Warn("Particle attractor shuld be removed",this);
	}
	
	private void LateUpdate()
	{
		squareDistance = Distance * Distance;
		// Sized to the live count; GetParticles returns how many were copied.
		_particles = new ParticleSystem.Particle[_ps.particleCount];
		_particleCount = _ps.GetParticles(_particles);

		// Iterate the particles We only compare a given particle to any particle with a larger index 
		// this means that particles will could be influenced by less than MaxIntegerDistance number of neighbours
		for (int i = 0; i < _particleCount; i ++) {
			ParticleSystem.Particle p1 = _particles[i];

			// Compares each particle only with the next MaxIntegerDistance-1 indices. With 50,
			// particle 10 checks 11 through 59.
			int lastParticle = i + MaxIntegerDistance;
			if(lastParticle > _particleCount) {
				lastParticle = _particleCount;
			}
			
			for (int j = i + 1; j < lastParticle; j++) {
				ParticleSystem.Particle p2 = _particles[j];

				// use sqr magnitude cus its no slow like .magnitude
				if ((p1.position-p2.position).sqrMagnitude > squareDistance) {
					continue;
				}
				
				
				// Calculate the force factors
				between = p1.position - p2.position;
				distance = between.magnitude;
				// Factor is 1 at contact and 0 at Distance; with Distance 2, a gap of 0.5 gives
				// 0.75.
				distanceFactor = 1f - distance / Distance;
				force = between.normalized * distanceFactor;
				
				// Apply the new velocity to the particle
				p1.velocity -= force * Time.deltaTime * Strength;
				// Size grows per close neighbour, clamped to MinSize..MaxSize.
				p1.size += distanceFactor * Growth;
				p1.size = Mathf.Clamp(p1.size, MinSize, MaxSize);

				// Apply new velocity the second particle - opposide direction
				p2.velocity += force * Time.deltaTime * Strength;
				p2.size += distanceFactor * Growth;
				p2.size = Mathf.Clamp(p2.size, MinSize, MaxSize);
					
				// Update the array
				_particles[j] = p2;
				// Written back each pass, so later outer iterations read the updated values.
				_particles[i] = p1;
			}
		}

	// Apply new modified particle array to particle engine
	_ps.SetParticles(_particles, _particleCount);
	}	
}

/*
 * Recolors each particle every frame from its neighbours within Distance. For each particle it
 * gathers the group, averages their velocities rotated a quarter turn and their offsets from it,
 * and projects each member's offset onto that rotated velocity to get the group's spread. The
 * averaged offset projected the same way, divided by the spread, plus ColorOffsett, gives the hue,
 * and the changed particles are written back.
 */
using UnityEngine;

public class RainbowParticles : MonoBehaviour
{
	public float ColorOffsett;
	public float Distance;
	
	private float squareDistance;
	
	private ParticleSystem _ps;
	private ParticleSystem.Particle[] _particles;
	private int _particleCount;
	
	/// <summary>
	/// Scratch buffer for one particle's group; grown when the live count exceeds it.
	/// </summary>
	private ParticleSystem.Particle[] particleGroup = new ParticleSystem.Particle[500];
	
	private void Start() 
	{
		_ps = GetComponent<ParticleSystem> ();
	}
	
	private void LateUpdate()
	{
		squareDistance = Distance * Distance;

		_particles = new ParticleSystem.Particle[_ps.particleCount];
		_particleCount = _ps.GetParticles(_particles);
		if (particleGroup.Length < _particleCount)
			particleGroup = new ParticleSystem.Particle[_particleCount];
		
		for (int i = 0; i < _particleCount; i++)
		{
			ParticleSystem.Particle p1 = _particles[i];
			
			int particleGroupCount = 0;
			
			Vector2 avgVelocity = Vector2.zero;
			Vector2 avgDirection = Vector2.zero;
			
			// The particle compares with itself too at zero distance, so every group has at least
			// one member and the averages below never divide by zero.
			for (int j = 0; j < _particleCount; j ++) {				
				ParticleSystem.Particle p2 = _particles[j];

				Vector2 diff = p2.position-p1.position;
				
				// use sqr magnitude cus its no slow like .magnitude
				if (diff.sqrMagnitude > squareDistance) {
					continue;
				}
				
				particleGroup[particleGroupCount] = p2;
				// Velocity (x, y) is added as (-y, x), a quarter turn counter-clockwise, so the
				// axis runs across the flow.
				avgVelocity += new Vector2(-p2.velocity.y,p2.velocity.x);
				avgDirection += diff;
				
				particleGroupCount++;
			}

			avgVelocity /= particleGroupCount;
			avgDirection /= particleGroupCount;

		
			// Debug rays show the rotated average velocity and, in red, the average offset.
			Debug.DrawRay(p1.position,avgVelocity);
			Debug.DrawRay(p1.position,avgDirection,Color.red);
			
			float lowestVal = Mathf.Infinity;
			float highestVal = Mathf.NegativeInfinity;
			
			for (int j = 0; j < particleGroupCount; j++)
			{
				float val = Vector2.Dot(particleGroup[j].position - p1.position,avgVelocity);
				
				lowestVal = Mathf.Min(lowestVal,val);
				highestVal = Mathf.Max(highestVal,val);
			}
			
			float t = Vector2.Dot(avgDirection,avgVelocity);
			
			
			// Offset relative to the group's spread gives the hue, wrapped by % 1. A t of 3,
			// spread 6 and offset 0.2 give hue 0.7. A group with no spread takes the offset alone.
			p1.startColor = Color.HSVToRGB(((highestVal > lowestVal ? t/(highestVal-lowestVal) : 0) + ColorOffsett) % 1,1,1);
			
			_particles[i] = p1;
		}
		
		_ps.SetParticles(_particles, _particleCount);
	}	
}

using UnityEngine;
using Egg.Puke;

namespace Egg.World
{
	/// <summary>
	/// A pool of puke whose surface is a travelling wave.
	/// </summary>
	public class DynamicPukePool : MonoBehaviour
	{
		#region Inspector Vars
		public PukeType pukeType;
		public Collider2D physsicsCollider;
		public float waveHeight = 0.1f;
		public float waveLength = 2f;
		public float waveSpeed = 1f;
		#endregion Inspector Vars

		/// <summary>
		/// The surface's y at the position's x: the pool's own y plus the wave there now.
		/// </summary>
		public float GetSurfaceWaveHeight(Vector3 position)
		{
			float phase = (position.x - waveSpeed * Time.time) / waveLength;
			return transform.position.y + waveHeight * Mathf.Sin(phase * 2f * Mathf.PI);
		}
	}
}

using UnityEngine;

namespace SollaVik
{
	/// <summary>
	/// A behaviour whose [ExposeProperty] properties the inspector shows.
	/// </summary>
	public class ExposedBehaviour : MonoBehaviour
	{
	}
}

using UnityEngine;

namespace Egg.UI.Panels
{
	/// <summary>
	/// The panel shown when a level is complete.
	/// </summary>
	public class ScorePanel : MonoBehaviour
	{
	}
}

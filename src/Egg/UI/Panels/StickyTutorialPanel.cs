using UnityEngine;

namespace Egg.UI.Panels
{
	/// <summary>
	/// The panel that teaches the sticky puke.
	/// </summary>
	public class StickyTutorialPanel : MonoBehaviour
	{
	}
}

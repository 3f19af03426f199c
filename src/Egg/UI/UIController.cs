using UnityEngine;

namespace Egg.UI
{
	/// <summary>
	/// Holds the UI panels as its children.
	/// </summary>
	public class UIController : MonoSingleton<UIController>
	{
		/// <summary>
		/// Activates the panel T among the children.
		/// </summary>
		public void Show<T>() where T : Component
		{
			T panel = GetComponentInChildren<T>(true);
			if (panel != null)
				panel.gameObject.SetActive(true);
		}
	}
}

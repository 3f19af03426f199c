/*
 * Shows the sticky tutorial panel the first time this is activated, recording and saving a
 * PlayerPrefs flag so later calls do nothing.
 */
using Egg.UI;
using Egg.UI.Panels;
using UnityEngine;

public class StickyTutorialActivator : MonoBehaviour
{
	public void Activate()
	{
		if (!PlayerPrefs.HasKey("didStickyTutorial"))
		{
			PlayerPrefs.SetInt("didStickyTutorial", 1);
			PlayerPrefs.Save();
			
			UIController.instance.Show<StickyTutorialPanel>();
		}
	}
}

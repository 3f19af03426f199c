/*
 * Keeps this object active only while the text language is Norwegian, or only while it is not when
 * negate is set, rechecking after each text load.
 */
using UnityEngine;
using SollaVik;
using Egg.Managers;
using Egg.Messages;

public class OnlyInNorwegian : MonoBehaviour {
	[SerializeField]
	private bool negate;

	void Awake()
	{
		Messenger.AddListener<NTextManagerLoadComplete>(ChangedLanguage);
		// Called directly so the state is right before any text load message arrives.
		ChangedLanguage();
	}

	private void ChangedLanguage(NTextManagerLoadComplete msg = null)
	{
		if (!negate && TextManager.currentLanguage == Languages.NOR || negate && TextManager.currentLanguage != Languages.NOR)
		{
			gameObject.SetActive(true);
		} else
		{ 
			gameObject.SetActive(false);
		}
	}
}

using UnityEngine;
using SollaVik;
using Egg.Messages;

namespace Egg.Managers
{
	/// <summary>
	/// What each level has found, kept in PlayerPrefs.
	/// </summary>
	public static class SaveManager
	{
		private const string SECRET_KEY = "superSecretFound_";

		public static void Init()
		{
			Messenger.AddPersistentListener<NSuperSecretPickup>(OnSuperSecretPickup);
		}

		/// <summary>
		/// The level's data, or null when nothing is saved for it and create is false.
		/// </summary>
		public static LevelData GetLevelData(string levelID, bool create)
		{
			if (!create && !PlayerPrefs.HasKey(SECRET_KEY + levelID))
				return null;

			return new LevelData
			{
				levelID = levelID,
				hasFoundSecret = PlayerPrefs.GetInt(SECRET_KEY + levelID) == 1
			};
		}

		public static bool GetHasFoundSecret(LevelData data)
		{
			return data != null && data.hasFoundSecret;
		}

		private static void OnSuperSecretPickup(NSuperSecretPickup msg)
		{
			PlayerPrefs.SetInt(SECRET_KEY + LoadManager.currentLevel.levelID, 1);
			PlayerPrefs.Save();
		}
	}
}

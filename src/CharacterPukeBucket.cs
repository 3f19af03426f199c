using SollaVik;
using UnityEngine;
using Egg;
using Egg.Messages;

/// <summary>
/// Puke bucket needs to know:
/// - Is it full?
/// - What size fill did it have?
/// </summary>
public static class CharacterPukeBucket
{

	/// <summary>
	/// Listens for bucket fills and stores the fill size in PlayerPrefs.
	/// </summary>
	private static Messenger.MessageDelegate<CSetBucketFilled> bucketFilledListener;
	public static void Init()
	{
		bucketFilledListener = (e) =>
		{
			string size = string.Empty;
			switch (e.size)
			{
				case 0:
					size = "Small";
					break;
				case 1:
					size = "Medium";
					break;
				// Any size other than 0 or 1, negatives included, is stored as Large.
				default:
					size = "Large";
					break;
			}
			PlayerPrefs.SetString("pukeBucketFillSize", size);
			// Writes to disk now instead of waiting for the application to quit.
			PlayerPrefs.Save();
		};
		Messenger.AddPersistentListener(bucketFilledListener);
		BucketShell.CheckIfBucketIsFilled(null);
		PukeBucketManager.Init();
	}

	/// <summary>
	/// Checks if it was filled and so has puke at least once
	/// </summary>
	public static bool HasFillSize
	{
		get
		{
			return PlayerPrefs.HasKey("pukeBucketFillSize");
		}
	}

	/// <summary>
	/// Results in Small Medium Large
	/// </summary>
	public static string FillSize
	{
		get
		{
			// Empty only when nothing was ever saved, because the listener always stores Small,
			// Medium or Large.
			if (!HasFillSize)
			{
				return string.Empty;
			}
			return PlayerPrefs.GetString("pukeBucketFillSize");
		}
	}
}

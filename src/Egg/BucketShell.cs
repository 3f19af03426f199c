using UnityEngine;
using Egg.Messages;

namespace Egg
{
	/// <summary>
	/// The puke bucket in the level: shows its fill once the bucket has been filled.
	/// </summary>
	public class BucketShell : MonoBehaviour
	{
		public GameObject fill;

		/// <summary>
		/// Updates every shell in the scene.
		/// </summary>
		public static void CheckIfBucketIsFilled(CSetBucketFilled msg)
		{
			foreach (BucketShell shell in FindObjectsOfType<BucketShell>())
				shell.fill.SetActive(CharacterPukeBucket.HasFillSize);
		}
	}
}

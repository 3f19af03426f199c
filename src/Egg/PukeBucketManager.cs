using SollaVik;
using Egg.Messages;

namespace Egg
{
	public static class PukeBucketManager
	{
		/// <summary>
		/// Keeps the shells up to date with every fill, for the whole run.
		/// </summary>
		public static void Init()
		{
			Messenger.AddPersistentListener<CSetBucketFilled>(BucketShell.CheckIfBucketIsFilled);
		}
	}
}

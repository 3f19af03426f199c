namespace Framework.Utils
{
	public static class QualityManager
	{
		/// <summary>
		/// The device's quality level, rising with the quality.
		/// </summary>
		public enum DeviceQuality
		{
			Low,
			Achromatic,
			High
		}
	}
}

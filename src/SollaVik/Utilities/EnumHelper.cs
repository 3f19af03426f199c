using System;

namespace SollaVik.Utilities
{
	public static class EnumHelper
	{
		/// <summary>
		/// The enum value with that exact name, else null.
		/// </summary>
		public static T? GetEnumFromString<T>(string value) where T : struct
		{
			if (Array.IndexOf(Enum.GetNames(typeof(T)), value) < 0)
				return null;
			return (T)Enum.Parse(typeof(T), value);
		}
	}
}

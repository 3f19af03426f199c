using SollaVik;
using Egg.Messages;

namespace Egg.Managers
{
	/// <summary>
	/// The game's language.
	/// </summary>
	public static class TextManager
	{
		private static NTextManagerLoadComplete _loadCompleteMsg = new NTextManagerLoadComplete();

		public static Languages currentLanguage;
		public static bool hasLoaded;

		/// <summary>
		/// Makes the language current and tells that it has loaded.
		/// </summary>
		public static void LoadLanguage(Languages language)
		{
			currentLanguage = language;
			hasLoaded = true;
			Messenger.Dispatch(_loadCompleteMsg);
		}
	}
}

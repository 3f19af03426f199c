using SollaVik;
using Egg.Messages;
using Egg.Puke;

namespace Egg.Managers
{
	/// <summary>
	/// Starts the game's own parts in a level and makes it the current one.
	/// </summary>
	public class GameManager : MonoSingleton<GameManager>
	{
		private static NGameManagerLoaded _loadedMsg = new NGameManagerLoaded();

		#region Inspector Vars
		public PukeDatabase pukeDatabase;
		public string levelID;
		#endregion Inspector Vars

		#region Unity Methods
		private void Start()
		{
			CharacterPukeBucket.Init();
			SaveManager.Init();

			LoadManager.currentLevel = SaveManager.GetLevelData(levelID, true);

			Messenger.Dispatch(_loadedMsg);
		}
		#endregion Unity Methods
	}
}

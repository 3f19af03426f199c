namespace Egg.Managers
{
	public static class LoadManager
	{
		/// <summary>
		/// Its levelID is null until a level is set.
		/// </summary>
		public static LevelData currentLevel = new LevelData();
	}
}

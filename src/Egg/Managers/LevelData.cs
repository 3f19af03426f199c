namespace Egg.Managers
{
	/// <summary>
	/// A level and what has been found in it.
	/// </summary>
	public class LevelData
	{
		public string levelID;
		public bool hasFoundSecret;
	}
}

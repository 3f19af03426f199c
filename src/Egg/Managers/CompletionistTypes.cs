namespace Egg.Managers
{
	/// <summary>
	/// The kinds of pickup that the level's completion counts.
	/// </summary>
	public enum CompletionistTypes
	{
		Pickup,
		SuperSecret
	}
}

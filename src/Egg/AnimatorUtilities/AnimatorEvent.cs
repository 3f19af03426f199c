namespace Egg.AnimatorUtilities
{
	/// <summary>
	/// Events that animation clips send to an AnimatorEventReceiver.
	/// </summary>
	public enum AnimatorEvent
	{
		None,
		Start,
		End,
		Open,
		Close
	}
}

namespace SollaVik
{
	/// <summary>
	/// Base of every message sent through the Messenger.
	/// </summary>
	public class Message
	{
	}
}

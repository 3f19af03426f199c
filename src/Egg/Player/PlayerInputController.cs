namespace Egg.Player
{
	/// <summary>
	/// Whether the player's input is taken.
	/// </summary>
	public class PlayerInputController : MonoSingleton<PlayerInputController>
	{
		public bool isAcceptingInput = true;
	}
}

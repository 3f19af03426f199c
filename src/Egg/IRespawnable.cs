namespace Egg
{
	/// <summary>
	/// Put back to its start state when start positions are restored.
	/// </summary>
	public interface IRespawnable
	{
		void Respawn();
	}
}

namespace Egg.AnimatorUtilities
{
	/// <summary>
	/// Events that a character's animation clips and states send.
	/// </summary>
	public enum CharacterAnimatorEvent
	{
		None,
		Footstep,
		Jump,
		Land,
		Attack,
		Death
	}
}

namespace Egg.Characters
{
	/// <summary>
	/// Which character a state or an animation event belongs to. None is the shared set.
	/// </summary>
	public enum CharacterID
	{
		None,
		Gilbert,
		AbilityEgg,
		PunkerGuy,
		EggShooter,
		EggCrusher,
		ClubGuy,
		MegaChickenLegs
	}
}

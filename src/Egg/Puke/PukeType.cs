/*
 * The puke kinds carried by change messages, the player, pools and database entries.
 */
namespace Egg.Puke
{
	public enum PukeType
	{
		Default,
		Sticky,
		Cling,
		Fire,
		Rainbow,
		Lightning,
		Rocket,
		AuntBoss
	}
}

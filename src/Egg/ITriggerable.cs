/*
 * Declares ActivateTrigger, the single method an implementing type provides.
 */
namespace Egg
{
	public interface ITriggerable
	{
		void ActivateTrigger();
	}
}

/*
 * The languages TextManager.LoadLanguage can make current: ENG and NOR.
 */
namespace Egg.Managers
{
	public enum Languages
	{
		ENG,
		NOR
	}
}

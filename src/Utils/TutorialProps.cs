/*
 * Two global static switches, both false until code sets them.
 */
namespace Zenmetor.ContractKiller3
{
	public static class TutorialProps
	{
		public static bool InProgress { get; set; }
		public static bool HideWeaponUpgrade { get; set; }
	}
}

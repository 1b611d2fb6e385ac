/*
 * Player weapon with a public maximum number of charges.
 */
namespace Zenmetor.ContractKiller3
{
	public class ChargingPlayerWeapon : PlayerWeapon
	{
		public int max_charges;
	}
}

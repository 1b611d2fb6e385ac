/*
 * Screen that passes a weapon descriptor's weapon type on to its weapon plate.
 */
namespace Zenmetor.ContractKiller3
{
	public class UpgradesScreen : BaseScreen
	{
		public BaseWeaponPlate WeaponPlate;

		public void Init(PlayerWeaponDescriptor descriptor)
		{
			WeaponPlate.Init(descriptor.weapon.type);
		}
	}
}

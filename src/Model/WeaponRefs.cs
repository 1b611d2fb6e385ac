/*
 * Weapon data: PlayerWeaponRef holds base parameters keyed by parameter name. Each
 * WeaponUpgradeRef names one weapon and one parameter and adds value to it, which
 * PlayerWeaponDescriptor.GetParameter sums.
 */
using System.Collections.Generic;

namespace Zenmetor.ContractKiller3.Model
{
	public enum WeaponType
	{
		Assault,
		Sniper,
		Heavy,
		Energy
	}

	public class WeaponParameter
	{
		public enum Type
		{
			damage,
			fire_rate,
			clip_size,
			reload_time,
			overheat_time,
			damage_per_charge,
			charges_per_second,
			max_charges
		}

		public static string id(Type type)
		{
			// Returns the member name, e.g. "max_charges", the key PlayerWeapon.Create looks up.
			return type.ToString();
		}
	}

	public class EntityRef : BaseRef
	{
	}

	public class PlayerWeaponRef : EntityRef
	{
		public WeaponType type;
		public int power;
		public float tier;
		public int unlock_level;
		public bool have_scope;
		public string prefab_store;
		public Dictionary<string, float> parameters = new Dictionary<string, float>();
	}

	public class WeaponUpgradeRef : BaseRef
	{
		public string weapon;
		public int power;
		public string parameter;
		public float value;
	}
}

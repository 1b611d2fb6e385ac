/*
 * Builds a new game object named after a weapon id from the reference data, returning null for
 * unknown ids. When the weapon's parameters include max_charges, a ChargingPlayerWeapon is added
 * with that value truncated to int. GetComponent returns that component if it is a PlayerWeapon;
 * otherwise a plain PlayerWeapon is added, and have_scope is copied from the data.
 */
using Zenmetor.ContractKiller3.Model;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class PlayerWeapon : MonoBehaviour
	{
		public bool have_scope;

		public static PlayerWeapon Create(string weaponId)
		{
			PlayerWeaponRef data = Env.play.reference.Get<PlayerWeaponRef>(weaponId);
			if (data == null)
			{
				return null;
			}
			GameObject obj = new GameObject(weaponId);
			float maxCharges;
			if (data.parameters.TryGetValue("max_charges", out maxCharges))
			{
				obj.AddComponent<ChargingPlayerWeapon>().max_charges = (int)maxCharges;
			}
			PlayerWeapon weapon = obj.GetComponent<PlayerWeapon>();
			if (weapon == null)
			{
				weapon = obj.AddComponent<PlayerWeapon>();
			}
			weapon.have_scope = data.have_scope;
			return weapon;
		}
	}
}

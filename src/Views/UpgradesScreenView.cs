/*
 * Builds the upgrades screen with one weapon plate holding four empty icon children, Assault,
 * Sniper, Heavy and Energy, all at the plate's origin. UpgradesScreen.Init hands this plate the
 * weapon type.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class UpgradesScreenView
	{
		public const string RESOURCE_PATH = "GUI/Screens/UpgradesScreen";

		public static GameObject Build()
		{
			GameObject root = new GameObject("UpgradesScreen");
			UpgradesScreen screen = root.AddComponent<UpgradesScreen>();
			BaseWeaponPlate plate = Views.Child(root.transform, "WeaponPlate").AddComponent<BaseWeaponPlate>();
			plate.IconAssault = Views.Child(plate.transform, "IconAssault");
			plate.IconSniper = Views.Child(plate.transform, "IconSniper");
			plate.IconHeavy = Views.Child(plate.transform, "IconHeavy");
			plate.IconEnergy = Views.Child(plate.transform, "IconEnergy");
			screen.WeaponPlate = plate;
			return root;
		}
	}
}

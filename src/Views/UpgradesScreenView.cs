using UnityEngine;
using static Zenmetor.ContractKiller3.Views;

namespace Zenmetor.ContractKiller3
{
	public static class UpgradesScreenView
	{
		public const string Path = "GUI/Screens/UpgradesScreen";

		public static GameObject Build()
		{
			GameObject root = new GameObject("UpgradesScreen");
			UpgradesScreen screen = root.AddComponent<UpgradesScreen>();
			BaseWeaponPlate plate = Child(root.transform, "WeaponPlate").AddComponent<BaseWeaponPlate>();
			plate.IconAssault = Child(plate.transform, "IconAssault");
			plate.IconSniper = Child(plate.transform, "IconSniper");
			plate.IconHeavy = Child(plate.transform, "IconHeavy");
			plate.IconEnergy = Child(plate.transform, "IconEnergy");
			screen.WeaponPlate = plate;
			return root;
		}
	}
}

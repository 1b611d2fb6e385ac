/*
 * Builds a unit plate with HeightOffset 2. A Content child holds the name label and a marker
 * sprite, which are listed together as Parts. A range tag sits on the root, and its distance label
 * starts hidden and is not in Parts.
 */
using Zenmetor.ContractKiller3.HUD;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class UnitPlateView
	{
		public const string RESOURCE_PATH = "GUI/HUD/Prefabs/UnitPlate";

		public static GameObject Build()
		{
			GameObject root = new GameObject("UnitPlate");
			UnitPlate plate = root.AddComponent<UnitPlate>();
			plate.HeightOffset = 2f;
			plate.Content = Views.Child(root.transform, "Content");
			Transform content = plate.Content.transform;
			plate.NameLabel = Views.Label(content, "Name", 0f, 20f);
			plate.Parts = new[] { plate.NameLabel.gameObject, Views.Child(content, "Marker").AddComponent<UISprite>().gameObject };
			plate.RangeTag = root.AddComponent<UnitWeaponRangeTag>();
			UILabel distance = Views.Label(content, "DistanceLabel", 0f, -20f);
			plate.RangeTag.DistanceLabel = distance.gameObject.AddComponent<LabelLocalization>();
			distance.gameObject.SetActive(false);
			return root;
		}
	}
}

using UnityEngine;
using Zenmetor.ContractKiller3.HUD;

namespace Zenmetor.ContractKiller3
{
	public static class UnitPlateView
	{
		public const string Path = "GUI/HUD/Prefabs/UnitPlate";

		public static GameObject Build()
		{
			GameObject root = new GameObject("UnitPlate");
			UnitPlate plate = root.AddComponent<UnitPlate>();
			plate.HeightOffset = 2f;
			plate.Content = ScreensManagerView.Child(root.transform, "Content");
			Transform content = plate.Content.transform;
			plate.NameLabel = ScreensManagerView.Label(content, "Name", 0f, 20f);
			plate.Parts = new[] { plate.NameLabel.gameObject, ScreensManagerView.Child(content, "Marker").AddComponent<UISprite>().gameObject };
			plate.RangeTag = root.AddComponent<UnitWeaponRangeTag>();
			UILabel distance = ScreensManagerView.Label(content, "DistanceLabel", 0f, -20f);
			plate.RangeTag.DistanceLabel = distance.gameObject.AddComponent<LabelLocalization>();
			distance.gameObject.SetActive(false);
			return root;
		}
	}
}

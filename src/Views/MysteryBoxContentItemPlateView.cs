/*
 * Builds a mystery box content plate: a 180-wide root sprite, an icon sprite child and a label set
 * to the same 180 width.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class MysteryBoxContentItemPlateView
	{
		public const string RESOURCE_PATH = "GUI/Store/Prefabs/MysteryBoxContentItemPlate";

		public static GameObject Build()
		{
			GameObject root = new GameObject("MysteryBoxContentItemPlate");
			MysteryBoxContentItemPlate plate = root.AddComponent<MysteryBoxContentItemPlate>();
			plate.Widget = root.AddComponent<UISprite>();
			plate.Widget.width = 180;
			plate.Icon = Views.Child(root.transform, "Icon").AddComponent<UISprite>();
			plate.Label = Views.Label(root.transform, "Label");
			plate.Label.width = 180;
			return root;
		}
	}
}

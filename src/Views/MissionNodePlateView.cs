using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class MissionNodePlateView
	{
		public const string Path = "GUI/Campaign/Prefabs/MissionNodePlate";

		public static GameObject Build()
		{
			GameObject root = new GameObject("MissionNodePlate");
			root.AddComponent<UISprite>();
			MissionNodePlate plate = root.AddComponent<MissionNodePlate>();
			plate.Marker = ScreensManagerView.Label(root.transform, "Marker");
			plate.Marker.gameObject.SetActive(false);
			plate.RecommendedMark = ScreensManagerView.Child(root.transform, "RecommendedMark");
			plate.RecommendedMark.SetActive(false);
			plate.PvPMark = ScreensManagerView.Child(root.transform, "PvPMark");
			plate.PvPMark.SetActive(false);
			return root;
		}
	}
}

/*
 * Builds the PvE campaign screen. A 960 by 640 clipped scroll view holds the campaign map and
 * selection. The screen also gets the mission plate prefab, the chapter panels, an intel plate, an
 * arrow zone and two plain children.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class PVECampaignScreenView
	{
		public const string RESOURCE_PATH = "GUI/Screens/PVECampaignScreen";

		public static GameObject Build()
		{
			GameObject root = new GameObject("PVECampaignScreen");
			Transform t = root.transform;
			PVECampaignScreen screen = root.AddComponent<PVECampaignScreen>();
			GameObject scroll = Views.Child(t, "ScrollView");
			scroll.AddComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 960f, 640f);
			screen.ScrollView = scroll.AddComponent<UIScrollView>();
			screen.CampaignMap = Views.Child(scroll.transform, "CampaignMap").AddComponent<CampaignMap>();
			screen.CampaignMap.Collider = screen.CampaignMap.gameObject.AddComponent<BoxCollider>();
			// The map collider, 1400 by 900, is larger than the clip area by 440 by 260.
			screen.CampaignMap.Collider.size = new Vector3(1400f, 900f, 0f);
			screen.CampaignSelection = Views.Child(scroll.transform, "CampaignSelection").AddComponent<CampaignSelection>();
			// Loaded at build time from the mission node plate path.
			screen.PlatePrefab = Resources.Load<GameObject>(MissionNodePlateView.RESOURCE_PATH);
			screen.ChapterSelectionPanel = Views.Child(t, "ChapterSelectionPanel").AddComponent<ChapterSelectionPanel>();
			screen.ChapterInfoOverlayPlate = Views.Child(t, "ChapterInfoOverlayPlate").AddComponent<ChapterInfoOverlayPlate>();
			screen.ChapterInfoOverlayPlate.Label = screen.ChapterInfoOverlayPlate.gameObject.AddComponent<UILabel>();
			// The overlay's label sits on the overlay object itself, and the overlay starts
			// hidden.
			screen.ChapterInfoOverlayPlate.gameObject.SetActive(false);
			screen.IntelPlate = Views.Child(t, "IntelPlate").AddComponent<IntelPlate>();
			screen.IntelPlate.Progress = screen.IntelPlate.gameObject.AddComponent<UILabel>();
			screen.ArrowRestrictionZone = Views.Child(t, "ArrowRestrictionZone").AddComponent<UIWidget>();
			screen.ArrowRestrictionZone.width = 900;
			// 60 narrower and 120 shorter than the scroll view's clip region.
			screen.ArrowRestrictionZone.height = 520;
			screen.Highlighter = Views.Child(t, "Highlighter");
			screen.Blocker = Views.Child(t, "Blocker");
			return root;
		}
	}
}

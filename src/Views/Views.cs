using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class Views
	{
		public static void RegisterAll()
		{
			Resources.Register(ScreensManagerView.Path, ScreensManagerView.Build);
			Resources.Register(PVECampaignScreenView.Path, PVECampaignScreenView.Build);
			Resources.Register(PVPLandingScreenView.Path, PVPLandingScreenView.Build);
			Resources.Register(MissionNodePlateView.Path, MissionNodePlateView.Build);
			Resources.Register(CampaignSidePanelView.Path + "CampaignScreenSidePanelBriefing", CampaignSidePanelView.Build<CampaignScreenSidePanelBriefing>);
			Resources.Register(CampaignSidePanelView.Path + "CampaignScreenSidePanelTimer", CampaignSidePanelView.Build<CampaignScreenSidePanelTimer>);
			Resources.Register(CampaignSidePanelView.Path + "CampaignScreenSidePanelWeaponLock", CampaignSidePanelView.Build<CampaignScreenSidePanelWeaponLock>);
			Resources.Register(StoreScreenView.Path, StoreScreenView.Build);
			Resources.Register(StoreBuyButtonView.Path, StoreBuyButtonView.Build);
			Resources.Register(MysteryBoxContentItemPlateView.Path, MysteryBoxContentItemPlateView.Build);
			Resources.Register(UpgradesScreenView.Path, UpgradesScreenView.Build);
			Resources.Register(BankDialogView.Path, BankDialogView.Build);
			Resources.Register(BankPlateView.Path, BankPlateView.Build);
			Resources.Register(BankDotView.Path, BankDotView.Build);
			Resources.Register(StandardDialogView.Path, StandardDialogView.Build);
			Resources.Register(HUDView.Path, HUDView.Build);
			Resources.Register(UnitPlateView.Path, UnitPlateView.Build);
			Resources.Register(WeaponChargePieceView.Path, WeaponChargePieceView.Build);
		}

		internal static GameObject Child(Transform parent, string name, float x = 0f, float y = 0f)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, 0f);
			return go;
		}

		internal static UILabel Label(Transform parent, string name, float x = 0f, float y = 0f) => Child(parent, name, x, y).AddComponent<UILabel>();
	}
}

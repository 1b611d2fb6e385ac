/*
 * Registers the code-built views and provides the Child and Label helpers the builders share.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class Views
	{
		/// <summary>
		/// Pairs each path constant with the builder that constructs that hierarchy. The three side
		/// panels share one generic builder; each path is the folder prefix plus the type name, the
		/// same string Build&lt;T&gt; gives the root.
		/// </summary>
		public static void RegisterAll()
		{
			Resources.Register(ScreensManagerView.RESOURCE_PATH, ScreensManagerView.Build);
			Resources.Register(PVECampaignScreenView.RESOURCE_PATH, PVECampaignScreenView.Build);
			Resources.Register(PVPLandingScreenView.RESOURCE_PATH, PVPLandingScreenView.Build);
			Resources.Register(MissionNodePlateView.RESOURCE_PATH, MissionNodePlateView.Build);
			Resources.Register(CampaignSidePanelView.RESOURCE_PATH + "CampaignScreenSidePanelBriefing", CampaignSidePanelView.Build<CampaignScreenSidePanelBriefing>);
			Resources.Register(CampaignSidePanelView.RESOURCE_PATH + "CampaignScreenSidePanelTimer", CampaignSidePanelView.Build<CampaignScreenSidePanelTimer>);
			Resources.Register(CampaignSidePanelView.RESOURCE_PATH + "CampaignScreenSidePanelWeaponLock", CampaignSidePanelView.Build<CampaignScreenSidePanelWeaponLock>);
			Resources.Register(StoreScreenView.RESOURCE_PATH, StoreScreenView.Build);
			Resources.Register(StoreBuyButtonView.RESOURCE_PATH, StoreBuyButtonView.Build);
			Resources.Register(MysteryBoxContentItemPlateView.RESOURCE_PATH, MysteryBoxContentItemPlateView.Build);
			Resources.Register(UpgradesScreenView.RESOURCE_PATH, UpgradesScreenView.Build);
			Resources.Register(BankDialogView.RESOURCE_PATH, BankDialogView.Build);
			Resources.Register(BankPlateView.RESOURCE_PATH, BankPlateView.Build);
			Resources.Register(BankDotView.RESOURCE_PATH, BankDotView.Build);
			Resources.Register(StandardDialogView.RESOURCE_PATH, StandardDialogView.Build);
			Resources.Register(HUDView.RESOURCE_PATH, HUDView.Build);
			Resources.Register(UnitPlateView.RESOURCE_PATH, UnitPlateView.Build);
			Resources.Register(WeaponChargePieceView.RESOURCE_PATH, WeaponChargePieceView.Build);
		}

		internal static GameObject Child(Transform parent, string name, float x = 0f, float y = 0f)
		{
			// A new GameObject starts with an identity transform, which parenting with
			// worldPositionStays false keeps as local values. localPosition then places it, giving
			// for example (420, 250, 0) for the bank close button.
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, 0f);
			return go;
		}

		/// <summary>
		/// Returns the UILabel, whereas BankDialogView.Label returns a LabelLocalization; callers
		/// that need localization add that component themselves.
		/// </summary>
		internal static UILabel Label(Transform parent, string name, float x = 0f, float y = 0f)
		{
			return Child(parent, name, x, y).AddComponent<UILabel>();
		}
	}
}

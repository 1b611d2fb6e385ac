/*
 * Builds the HUD. It holds a unit plate holder, a weapon charge indicator with a dots control and
 * a count label, a zoom button marked as a tutorial element, and a weapon switch button.
 */
using NGUIControlsLibrary;
using Zenmetor.ContractKiller3.HUD;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class HUDView
	{
		public const string RESOURCE_PATH = "GUI/HUD/Prefabs/HUD";

		/// <summary>
		/// Built inactive, to be placed under the UI root (which the plates look for on Awake) first.
		/// </summary>
		public static GameObject Build()
		{
			GameObject hud = new GameObject("HUD");
			hud.SetActive(false);
			Transform t = hud.transform;
			Views.Child(t, "UnitPlates").AddComponent<UnitPlatesController>();
			GameObject bar = Views.Child(t, "ChargeIndicator", 0f, -250f);
			WeaponChargeIndicator indicator = bar.AddComponent<WeaponChargeIndicator>();
			indicator.BarWidth = 200;
			indicator.Spacing = 4;
			// The charge dots use WeaponChargePieceView's path; the indicator's bar is 200 wide
			// with spacing 4.
			indicator.ProgressControl = Views.Child(bar.transform, "Charges").AddComponent<ProgressDotsControl>();
			indicator.ProgressControl.DotPath = WeaponChargePieceView.RESOURCE_PATH;
			// Views.Label adds the UILabel, and the indicator keeps the LabelLocalization added
			// beside it, 130 to the right of the bar.
			indicator.Label = Views.Label(bar.transform, "ChargeCount", 130f).gameObject.AddComponent<LabelLocalization>();
			GameObject zoom = Views.Child(t, "ZoomButton", 400f, -100f);
			zoom.AddComponent<ZoomButtonController>();
			zoom.AddComponent<TutorialElement>();
			GameObject weaponSwitch = Views.Child(t, "WeaponSwitchButton", 400f, -250f);
			weaponSwitch.AddComponent<WeaponSwitchButtonVisibility>();
			return hud;
		}
	}
}

/*
 * Builds the store screen with two content panels, weapon first, then mystery box. Each panel is
 * deactivated before its components are added, so their Awake calls, label localization included,
 * wait until StoreScreenContent.Activate shows the panel, after every Key has been set. Select
 * picks the first panel in this order that accepts the item.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class StoreScreenView
	{
		public const string RESOURCE_PATH = "GUI/Screens/StoreScreen";

		public static GameObject Build()
		{
			GameObject root = new GameObject("StoreScreen");
			StoreScreen screen = root.AddComponent<StoreScreen>();
			screen.Contents = new List<StoreScreenContent> { Weapon(root.transform), MysteryBox(root.transform) };
			return root;
		}

		/// <summary>
		/// Adds a UILabel plus a LabelLocalization. With a null key, Awake leaves whatever text
		/// code writes.
		/// </summary>
		private static LabelLocalization Loc(Transform parent, string name, string key = null)
		{
			LabelLocalization label = Views.Label(parent, name).gameObject.AddComponent<LabelLocalization>();
			label.Key = key;
			return label;
		}

		private static StoreScreenContentWeapon Weapon(Transform parent)
		{
			GameObject go = Views.Child(parent, "WeaponContent");
			go.SetActive(false);
			Transform t = go.transform;
			StoreScreenContentWeapon c = go.AddComponent<StoreScreenContentWeapon>();
			c.ItemName = Loc(t, "ItemName");
			c.PowerLabelLocalization = Loc(t, "Power");
			// Power keeps both its LabelLocalization and its UILabel; normal power is white and
			// upgraded power green.
			c.PowerLabel = c.PowerLabelLocalization.GetComponent<UILabel>();
			c.MaxPowerLabelLocalization = Loc(t, "MaxPower");
			c.PowerColor = Color.white;
			c.UpgradedPowerColor = Color.green;
			c.TierPlate = Views.Child(t, "TierPlate");
			c.TierLabel = Loc(c.TierPlate.transform, "TierLabel");
			c.Parameters = new List<WeaponParameterPlate>();
			for (int i = 0; i < 4; i++)
			{
				// Four plates, all named Parameter, 50 apart at y 0, -50, -100 and -150, each with
				// its value 150 to the right of its name.
				WeaponParameterPlate p = Views.Child(t, "Parameter", 0, -50 * i).AddComponent<WeaponParameterPlate>();
				p.NameLabel = Views.Label(p.transform, "Name");
				p.ValueLabel = Views.Label(p.transform, "Value", 150);
				c.Parameters.Add(p);
			}
			c.EquipButton = Views.Child(t, "EquipButton");
			c.EquippedPlate = Views.Child(t, "EquippedPlate");
			c.UpgradeButton = Views.Child(t, "UpgradeButton");
			c.RedirectButton = Views.Child(t, "RedirectButton");
			c.RedirectButtonLabel = Loc(c.RedirectButton.transform, "RedirectLabel");
			c.OrLabel = Loc(t, "OrLabel", "LID_OR");
			c.LockedPlate = Views.Child(t, "LockedPlate");
			c.LockedLabel = Loc(c.LockedPlate.transform, "LockedLabel");
			c.ModelRotator = Views.Child(t, "ModelRotator").AddComponent<StoreScreenModelRotator>();
			c.TopButtonPosition = Views.Child(t, "TopButtonPosition", 300, -150).transform;
			// The two position transforms share x 300 and are 100 apart vertically.
			c.BottomButtonPosition = Views.Child(t, "BottomButtonPosition", 300, -250).transform;
			return c;
		}

		private static StoreScreenContentMysteryBox MysteryBox(Transform parent)
		{
			GameObject go = Views.Child(parent, "MysteryBoxContent");
			go.SetActive(false);
			Transform t = go.transform;
			StoreScreenContentMysteryBox c = go.AddComponent<StoreScreenContentMysteryBox>();
			c.AlphaFrom = 0.3f;
			GameObject scroll = Views.Child(t, "ScrollView");
			scroll.AddComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 960, 300);
			c.ScrollView = scroll.AddComponent<UIScrollView>();
			c.Grid = Views.Child(scroll.transform, "Grid").AddComponent<UIWrapContent>();
			// At 200 per item, the 960-wide clip region shows 4.8 items across.
			c.Grid.itemSize = 200;
			c.DragCollider = Views.Child(t, "DragCollider");
			c.DragCollider.AddComponent<BoxCollider>();
			// The scroll view is assigned directly because the drag collider is a sibling of the
			// scroll view, not one of its children.
			c.DragCollider.AddComponent<UIDragScrollView>().scrollView = c.ScrollView;
			c.FadeSprite = Views.Child(t, "Fade").AddComponent<UISprite>();
			c.Blocker = Views.Child(t, "Blocker");
			c.ItemName = Loc(t, "ItemName");
			c.ItemDescription = Loc(t, "ItemDescription");
			c.CongratulationLabel = Loc(t, "CongratulationLabel", "LID_CONGRATULATIONS").gameObject;
			c.ClaimButton = Views.Child(t, "ClaimButton");
			c.StopButton = Views.Child(t, "StopButton");
			// Both buy buttons are built directly with StoreBuyButtonView.Build rather than loaded
			// by path, then renamed.
			c.BuyButtonNormal = BuyButton(t, "BuyButtonNormal");
			c.BuyButtonAlternative = BuyButton(t, "BuyButtonAlternative");
			c.BuyButtonAlternativeLabel = Loc(c.BuyButtonAlternative.transform, "SpinLabel");
			return c;
		}

		private static StoreBuyButton BuyButton(Transform parent, string name)
		{
			GameObject go = StoreBuyButtonView.Build();
			go.name = name;
			// worldPositionStays false keeps the button at its local origin under the parent.
			go.transform.SetParent(parent, false);
			return go.GetComponent<StoreBuyButton>();
		}
	}
}

using System.Collections.Generic;
using UnityEngine;
using static Zenmetor.ContractKiller3.Views;

namespace Zenmetor.ContractKiller3
{
	public static class StoreScreenView
	{
		public const string Path = "GUI/Screens/StoreScreen";

		public static GameObject Build()
		{
			GameObject root = new GameObject("StoreScreen");
			StoreScreen screen = root.AddComponent<StoreScreen>();
			screen.Contents = new List<StoreScreenContent> { Weapon(root.transform), MysteryBox(root.transform) };
			return root;
		}

		private static LabelLocalization Loc(Transform parent, string name, string key = null)
		{
			LabelLocalization label = Label(parent, name).gameObject.AddComponent<LabelLocalization>();
			label.Key = key;
			return label;
		}

		private static StoreScreenContentWeapon Weapon(Transform parent)
		{
			GameObject go = Child(parent, "WeaponContent");
			go.SetActive(false);
			Transform t = go.transform;
			StoreScreenContentWeapon c = go.AddComponent<StoreScreenContentWeapon>();
			c.ItemName = Loc(t, "ItemName");
			c.PowerLabelLocalization = Loc(t, "Power");
			c.PowerLabel = c.PowerLabelLocalization.GetComponent<UILabel>();
			c.MaxPowerLabelLocalization = Loc(t, "MaxPower");
			c.PowerColor = Color.white;
			c.UpgradedPowerColor = Color.green;
			c.TierPlate = Child(t, "TierPlate");
			c.TierLabel = Loc(c.TierPlate.transform, "TierLabel");
			c.Parameters = new List<WeaponParameterPlate>();
			for (int i = 0; i < 4; i++)
			{
				WeaponParameterPlate p = Child(t, "Parameter", 0, -50 * i).AddComponent<WeaponParameterPlate>();
				p.NameLabel = Label(p.transform, "Name");
				p.ValueLabel = Label(p.transform, "Value", 150);
				c.Parameters.Add(p);
			}
			c.EquipButton = Child(t, "EquipButton");
			c.EquippedPlate = Child(t, "EquippedPlate");
			c.UpgradeButton = Child(t, "UpgradeButton");
			c.RedirectButton = Child(t, "RedirectButton");
			c.RedirectButtonLabel = Loc(c.RedirectButton.transform, "RedirectLabel");
			c.OrLabel = Loc(t, "OrLabel", "LID_OR");
			c.LockedPlate = Child(t, "LockedPlate");
			c.LockedLabel = Loc(c.LockedPlate.transform, "LockedLabel");
			c.ModelRotator = Child(t, "ModelRotator").AddComponent<StoreScreenModelRotator>();
			c.TopButtonPosition = Child(t, "TopButtonPosition", 300, -150).transform;
			c.BottomButtonPosition = Child(t, "BottomButtonPosition", 300, -250).transform;
			return c;
		}

		private static StoreScreenContentMysteryBox MysteryBox(Transform parent)
		{
			GameObject go = Child(parent, "MysteryBoxContent");
			go.SetActive(false);
			Transform t = go.transform;
			StoreScreenContentMysteryBox c = go.AddComponent<StoreScreenContentMysteryBox>();
			c.AlphaFrom = 0.3f;
			GameObject scroll = Child(t, "ScrollView");
			scroll.AddComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 960, 300);
			c.ScrollView = scroll.AddComponent<UIScrollView>();
			c.Grid = Child(scroll.transform, "Grid").AddComponent<UIWrapContent>();
			c.Grid.itemSize = 200;
			c.DragCollider = Child(t, "DragCollider");
			c.DragCollider.AddComponent<BoxCollider>();
			c.DragCollider.AddComponent<UIDragScrollView>().scrollView = c.ScrollView;
			c.FadeSprite = Child(t, "Fade").AddComponent<UISprite>();
			c.Blocker = Child(t, "Blocker");
			c.ItemName = Loc(t, "ItemName");
			c.ItemDescription = Loc(t, "ItemDescription");
			c.CongratulationLabel = Loc(t, "CongratulationLabel", "LID_CONGRATULATIONS").gameObject;
			c.ClaimButton = Child(t, "ClaimButton");
			c.StopButton = Child(t, "StopButton");
			c.BuyButtonNormal = BuyButton(t, "BuyButtonNormal");
			c.BuyButtonAlternative = BuyButton(t, "BuyButtonAlternative");
			c.BuyButtonAlternativeLabel = Loc(c.BuyButtonAlternative.transform, "SpinLabel");
			return c;
		}

		private static StoreBuyButton BuyButton(Transform parent, string name)
		{
			GameObject go = StoreBuyButtonView.Build();
			go.name = name;
			go.transform.SetParent(parent, false);
			return go.GetComponent<StoreBuyButton>();
		}
	}
}

/*
 * Builds one bank plate. The root holds a 280 by 260 background sprite, a collider and a
 * drag-scroll component. Its children are an icon, three labels, and most-popular and sale badges
 * that each hold a text label.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class BankPlateView
	{
		public const string RESOURCE_PATH = "GUI/Common/Prefabs/BankPlate";

		public static GameObject Build()
		{
			GameObject root = new GameObject("BankPlate");
			Transform t = root.transform;
			BankPlate plate = root.AddComponent<BankPlate>();
			UISprite background = root.AddComponent<UISprite>();
			background.width = 280;
			background.height = 260;
			root.AddComponent<BoxCollider>();
			root.AddComponent<UIDragScrollView>();
			plate.Icon = Views.Child(t, "Icon").AddComponent<StoreItemIcon>();
			// StoreItemIcon.Init reads this UISprite from the same object.
			plate.Icon.gameObject.AddComponent<UISprite>();
			plate.HardCurrencyLabel = BankDialogView.Label(t, "HardCurrencyLabel", 0f, -60f);
			plate.PriceLabel = BankDialogView.Label(t, "PriceLabel", 0f, -100f);
			plate.BonusLabel = BankDialogView.Label(t, "BonusLabel", 0f, 60f);
			plate.MostPopular = Views.Child(t, "MostPopular", 0f, 110f);
			// The badge texts are children of their badges, so hiding a badge also hides its text.
			plate.MostPopularText = BankDialogView.Label(plate.MostPopular.transform, "MostPopularText");
			plate.SaleBadge = Views.Child(t, "SaleBadge", 100f, 110f);
			plate.SaleText = BankDialogView.Label(plate.SaleBadge.transform, "SaleText");
			return root;
		}
	}
}

/*
 * Builds the bank dialog in code: a 900 by 560 background, a title and two currency labels, a
 * clipped horizontal scroll view holding a grid, a scroll bar, a dots indicator and three buttons
 * with colliders. All positions are local to the root.
 */
using NGUIControlsLibrary;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class BankDialogView
	{
		public const string RESOURCE_PATH = "GUI/Common/Prefabs/BankDialog";

		public static GameObject Build()
		{
			GameObject root = new GameObject("BankDialog");
			Transform t = root.transform;
			BankDialog dialog = root.AddComponent<BankDialog>();
			dialog.Background = Views.Child(t, "Background").AddComponent<UISprite>();
			dialog.Background.width = 900;
			dialog.Background.height = 560;
			Label(t, "Title", 0f, 250f).Key = "LID_BANK";
			dialog.SoftCurrencyLabel = Label(t, "SoftCurrencyLabel", -300f, 200f);
			dialog.HardCurrencyLabel = Label(t, "HardCurrencyLabel", 300f, 200f);
			GameObject scroll = Views.Child(t, "ScrollView", 0f, 20f);
			// The clip region is 600 wide and the grid cells are 300 wide, so two cells fit
			// across.
			scroll.AddComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 600f, 300f);
			dialog.ScrollView = scroll.AddComponent<UIScrollView>();
			dialog.Grid = Views.Child(scroll.transform, "Grid").AddComponent<UIGrid>();
			dialog.Grid.cellWidth = 300;
			UIProgressBar bar = Views.Child(t, "ScrollBar", 0f, -150f).AddComponent<UIProgressBar>();
			// The bar both reports its value changes to the dialog and serves as the scroll view's
			// horizontal scroll bar.
			bar.onChange.Add(dialog.OnScrollValueChange);
			dialog.ScrollView.horizontalScrollBar = bar;
			dialog.DotsControl = Views.Child(t, "DotsControl", 0f, -190f).AddComponent<ProgressDotsControl>();
			// Each dot is built from the bank dot prefab path.
			dialog.DotsControl.DotPath = BankDotView.RESOURCE_PATH;
			dialog.DotsControl.Offset = 30;
			dialog.DotsAmount = 3;
			dialog.WatchVideoButton = Views.Child(t, "WatchVideoButton", -250f, -250f);
			dialog.WatchVideoButton.AddComponent<BoxCollider>();
			dialog.GetMoreButton = Views.Child(t, "GetMoreButton", 250f, -250f);
			dialog.GetMoreButton.AddComponent<BoxCollider>();
			// The close button gets a collider but no field on the dialog.
			Views.Child(t, "CloseButton", 420f, 250f).AddComponent<BoxCollider>();
			return root;
		}

		/// <summary>
		/// Unlike Views.Label, this returns the LabelLocalization. It first adds a UILabel to the
		/// same object, which LabelLocalization writes to.
		/// </summary>
		internal static LabelLocalization Label(Transform parent, string name, float x = 0f, float y = 0f)
		{
			GameObject go = Views.Child(parent, name, x, y);
			go.AddComponent<UILabel>();
			return go.AddComponent<LabelLocalization>();
		}
	}
}

/*
 * Builds the screens manager. The top board holds a title and a back button that starts hidden;
 * the bottom board holds a category label and a play button. StoreScreen.Select sets its title
 * through this TopBoard.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class ScreensManagerView
	{
		public const string RESOURCE_PATH = "GUI/Common/Prefabs/ScreensManager";

		public static GameObject Build()
		{
			GameObject root = new GameObject("ScreensManager");
			ScreensManager manager = root.AddComponent<ScreensManager>();
			manager.TopBoard = Views.Child(root.transform, "TopBoard").AddComponent<TopBoard>();
			manager.TopBoard.Title = Views.Label(manager.TopBoard.transform, "Title");
			manager.TopBoard.BackButton = Views.Child(manager.TopBoard.transform, "BackButton");
			manager.TopBoard.BackButton.SetActive(false);
			manager.BottomBoard = Views.Child(root.transform, "BottomBoard").AddComponent<BottomBoard>();
			manager.BottomBoard.CategoryLabel = Views.Label(manager.BottomBoard.transform, "Category");
			GameObject play = Views.Label(manager.BottomBoard.transform, "PlayButton").gameObject;
			play.AddComponent<LabelLocalization>().Key = "LID_PLAY";
			// The play button is a single object carrying the label, the LID_PLAY localization and
			// the collider stored as PlayButton.
			manager.BottomBoard.PlayButton = play.AddComponent<BoxCollider>();
			return root;
		}
	}
}

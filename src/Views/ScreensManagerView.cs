using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class ScreensManagerView
	{
		public const string Path = "GUI/Common/Prefabs/ScreensManager";

		public static GameObject Build()
		{
			GameObject root = new GameObject("ScreensManager");
			ScreensManager manager = root.AddComponent<ScreensManager>();
			manager.TopBoard = Child(root.transform, "TopBoard").AddComponent<TopBoard>();
			manager.TopBoard.Title = Label(manager.TopBoard.transform, "Title");
			manager.TopBoard.BackButton = Child(manager.TopBoard.transform, "BackButton");
			manager.TopBoard.BackButton.SetActive(false);
			manager.BottomBoard = Child(root.transform, "BottomBoard").AddComponent<BottomBoard>();
			manager.BottomBoard.CategoryLabel = Label(manager.BottomBoard.transform, "Category");
			GameObject play = Label(manager.BottomBoard.transform, "PlayButton").gameObject;
			play.AddComponent<LabelLocalization>().Key = "LID_PLAY";
			manager.BottomBoard.PlayButton = play.AddComponent<BoxCollider>();
			return root;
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

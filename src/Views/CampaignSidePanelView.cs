/*
 * Builds any side panel type: a root named after the type, a 400 by 640 background, and Title and
 * Info labels both at the origin. RESOURCE_PATH is only a folder prefix; Views appends the type
 * name.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class CampaignSidePanelView
	{
		public const string RESOURCE_PATH = "GUI/Campaign/Prefabs/";

		public static GameObject Build<T>() where T : CampaignScreenSidePanel
		{
			GameObject root = new GameObject(typeof(T).Name);
			T panel = root.AddComponent<T>();
			panel.Background = root.AddComponent<UISprite>();
			panel.Background.width = 400;
			panel.Background.height = 640;
			panel.Title = Views.Label(root.transform, "Title");
			panel.Info = Views.Label(root.transform, "Info");
			return root;
		}
	}
}

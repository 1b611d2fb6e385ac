using UnityEngine;
using static Zenmetor.ContractKiller3.Views;

namespace Zenmetor.ContractKiller3
{
	public static class StoreBuyButtonView
	{
		public const string Path = "GUI/Store/Prefabs/StoreBuyButton";

		public static GameObject Build()
		{
			GameObject root = new GameObject("StoreBuyButton");
			StoreBuyButton button = root.AddComponent<StoreBuyButton>();
			GameObject face = Child(root.transform, "BuyButton");
			button.Collider = face.AddComponent<BoxCollider>();
			button.Label = face.AddComponent<UILabel>();
			return root;
		}
	}
}

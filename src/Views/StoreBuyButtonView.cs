/*
 * Builds the prefab that StoreBuyButton.Create loads. The collider on the root receives clicks and
 * is what SetEnabled toggles; the BuyButton child holds the price label.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class StoreBuyButtonView
	{
		public const string RESOURCE_PATH = "GUI/Store/Prefabs/StoreBuyButton";

		public static GameObject Build()
		{
			GameObject root = new GameObject("StoreBuyButton");
			StoreBuyButton button = root.AddComponent<StoreBuyButton>();
			button.Collider = root.AddComponent<BoxCollider>();
			button.Label = Views.Child(root.transform, "BuyButton").AddComponent<UILabel>();
			return root;
		}
	}
}

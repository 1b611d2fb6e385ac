using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class WeaponChargePieceView
	{
		public const string Path = "GUI/HUD/Prefabs/WeaponChargePiece";

		public static GameObject Build()
		{
			GameObject root = new GameObject("ChargePiece");
			WeaponChargePiece piece = root.AddComponent<WeaponChargePiece>();
			piece.Marked = ScreensManagerView.Child(root.transform, "Marked").AddComponent<UISprite>();
			piece.Unmarked = ScreensManagerView.Child(root.transform, "Unmarked").AddComponent<UISprite>();
			return root;
		}
	}
}

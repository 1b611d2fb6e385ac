/*
 * Builds the view in code: a root GameObject with a WeaponChargePiece, whose Marked and Unmarked
 * UISprites go on the objects Views.Child returns for those names.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class WeaponChargePieceView
	{
		public const string RESOURCE_PATH = "GUI/HUD/Prefabs/WeaponChargePiece";

		public static GameObject Build()
		{
			GameObject root = new GameObject("ChargePiece");
			WeaponChargePiece piece = root.AddComponent<WeaponChargePiece>();
			piece.Marked = Views.Child(root.transform, "Marked").AddComponent<UISprite>();
			piece.Unmarked = Views.Child(root.transform, "Unmarked").AddComponent<UISprite>();
			return root;
		}
	}
}

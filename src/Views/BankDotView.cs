/*
 * Builds one dot: a BankDot whose Marked and Unmarked sprite children both sit at the root's
 * origin. The bank dialog's dots control uses this path.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class BankDotView
	{
		public const string RESOURCE_PATH = "GUI/Common/Prefabs/BankDot";

		public static GameObject Build()
		{
			GameObject root = new GameObject("BankDot");
			BankDot dot = root.AddComponent<BankDot>();
			dot.Marked = Views.Child(root.transform, "Marked").AddComponent<UISprite>().transform;
			dot.Unmarked = Views.Child(root.transform, "Unmarked").AddComponent<UISprite>().transform;
			return root;
		}
	}
}

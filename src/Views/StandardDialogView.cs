/*
 * Builds the standard dialog: a title 100 above the centre, text at the centre, and an OK button
 * 100 below with a collider and an LID_OK label. The button has no field on the dialog.
 */
using Zenmetor.ContractKiller3.Modal;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class StandardDialogView
	{
		public const string RESOURCE_PATH = StandardDialog.RESOURCE_PATH;

		public static GameObject Build()
		{
			GameObject root = new GameObject("StandardDialog");
			StandardDialog dialog = root.AddComponent<StandardDialog>();
			dialog.Title = Views.Label(root.transform, "Title", 0f, 100f);
			dialog.Text = Views.Label(root.transform, "Text");
			GameObject ok = Views.Child(root.transform, "OKButton", 0f, -100f);
			ok.AddComponent<BoxCollider>();
			ok.AddComponent<UILabel>();
			ok.AddComponent<LabelLocalization>().Key = "LID_OK";
			return root;
		}
	}
}

/*
 * Passes resourcePath to Utils.LoadAndInstantiate and places the result under the scene's UIRoot.
 * It returns the first ModalDialogContent found on the new object or its children.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3.Modal
{
	public static class ModalDialog
	{
		public static ModalDialogContent CreateFrom(string resourcePath)
		{
			GameObject dialog = Utils.LoadAndInstantiate(resourcePath);
			Utils.PlaceUnderAndApplyLayer(dialog, Object.FindObjectOfType<UIRoot>().transform);
			return dialog.GetComponentInChildren<ModalDialogContent>();
		}
	}
}

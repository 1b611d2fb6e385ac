/*
 * The title and back button above screens: SetTitle shows the localised string for an id, and the
 * back button is visible only while a back action is set.
 */
using System;
using Zenmetor.Localization;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class TopBoard : MonoBehaviour
	{
		public UILabel Title;
		public GameObject BackButton;

		private Action _backAction;

		public void SetTitle(string lid)
		{
			Title.text = Strings.GetString(lid);
		}

		public void SetBackAction(Action backAction)
		{
			_backAction = backAction;
			BackButton.SetActive(backAction != null);
		}

		public void OnBack()
		{
			// With no action set, a click does nothing.
			if (_backAction != null)
			{
				_backAction();
			}
		}
	}
}

using System;
using UnityEngine;
using Zenmetor.Localization;

namespace Zenmetor.ContractKiller3
{
	public class TopBoard : MonoBehaviour
	{
		public UILabel Title;
		public GameObject BackButton;

		private Action _backAction;

		public void SetTitle(string lid) => Title.text = Strings.GetString(lid);

		public void SetBackAction(Action backAction)
		{
			_backAction = backAction;
			BackButton.SetActive(backAction != null);
		}

		public void OnBack() => _backAction?.Invoke();
	}
}

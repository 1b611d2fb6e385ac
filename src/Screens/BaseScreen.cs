using System;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public abstract class BaseScreen : MonoBehaviour
	{
		public virtual string TopPanelTitle => null;

		public virtual BottomBoard.Category BottomBoardCategory => BottomBoard.Category.None;

		public virtual Action Play => null;

		public virtual bool IsCached() => false;

		protected virtual void OnActivate()
		{
		}

		protected virtual void OnDeactivate()
		{
		}

		public virtual string GetScreenName() => GetType().Name;

		internal void Toggle(bool active)
		{
			if (!active)
			{
				OnDeactivate();
			}
			gameObject.SetActive(active);
			if (active)
			{
				OnActivate();
			}
		}
	}
}

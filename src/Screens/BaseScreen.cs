/*
 * The base for UI screens that ScreensManager switches between, with overridable title id, bottom
 * category, play action, caching and screen name.
 */
using System;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public abstract class BaseScreen : MonoBehaviour
	{
		public virtual string TopPanelTitle
		{
			get { return null; }
		}

		public virtual BottomBoard.Category BottomBoardCategory
		{
			get { return BottomBoard.Category.None; }
		}

		public virtual Action Play
		{
			get { return null; }
		}

		public virtual bool IsCached()
		{
			return false;
		}

		protected virtual void OnActivate()
		{
		}

		protected virtual void OnDeactivate()
		{
		}

		public virtual string GetScreenName()
		{
			return GetType().Name;
		}

		internal void Toggle(bool active)
		{
			// OnDeactivate runs while the object is still active, and OnActivate runs after it
			// becomes active, so both hooks see an active object.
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

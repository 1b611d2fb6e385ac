/*
 * A screen switcher reached through Instance, which Awake sets. SwitchTo deactivates the current
 * screen and destroys it unless it is cached, reuses a kept instance of the target type or
 * instantiates "GUI/Screens/" plus the type name, then updates both boards before activating the
 * screen and calling onInit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class ScreensManager : MonoBehaviour
	{
		public TopBoard TopBoard;
		public BottomBoard BottomBoard;

		private readonly Dictionary<Type, BaseScreen> _screens = new Dictionary<Type, BaseScreen>();

		public static ScreensManager Instance { get; private set; }

		public BaseScreen Current { get; private set; }

		private void Awake()
		{
			Instance = this;
		}

		public void SwitchTo<T>(Action<BaseScreen> onInit = null) where T : BaseScreen
		{
			if (Current != null)
			{
				Current.Toggle(false);
				if (!Current.IsCached())
				{
					// Uncached screens leave the dictionary, so the next switch to them loads a
					// fresh copy.
					_screens.Remove(Current.GetType());
					Destroy(Current.gameObject);
				}
			}
			BaseScreen screen;
			if (!_screens.TryGetValue(typeof(T), out screen))
			{
				GameObject view = Utils.LoadAndInstantiate("GUI/Screens/" + typeof(T).Name);
				Utils.PlaceUnderAndApplyLayer(view, transform.parent);
				screen = _screens[typeof(T)] = view.GetComponent<T>();
			}
			Current = screen;
			TopBoard.SetTitle(screen.TopPanelTitle);
			// Each switch clears the back action; a screen that needs one must set it afterwards,
			// for example in onInit.
			TopBoard.SetBackAction(null);
			BottomBoard.Init(screen);
			screen.Toggle(true);
			if (onInit != null)
			{
				onInit(screen);
			}
		}
	}
}

/*
 * Base for a panel that displays one store item. Activate stores the item, shows the object and
 * reads the player level and the item's bundle status. Deactivate runs the hide hook only when an
 * item was set, then clears the item and hides the object. Subclasses create price buttons with
 * GenerateBuyButtons, and clicks on those buttons come back through OnBuy.
 */
using System.Collections.Generic;
using DLC;
using Zenmetor.ContractKiller3.Model;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public abstract class StoreScreenContent : MonoBehaviour
	{
		protected StoreItemRef storeItem;
		protected int _level;
		protected AssetBundlePack.Status _bundleStatus;
		protected List<StoreBuyButton> _buyButtons = new List<StoreBuyButton>();

		public abstract bool IsForStoreItem(StoreItemRef storeItem);

		protected virtual void Awake()
		{
		}

		internal void Activate(StoreItemRef item)
		{
			storeItem = item;
			gameObject.SetActive(true);
			OnActivate();
		}

		internal void Deactivate()
		{
			// StoreScreen deactivates every panel on each Select, so this guard keeps the hook
			// from running on panels that were never shown.
			if (storeItem != null)
			{
				OnDeactivate();
			}
			storeItem = null;
			gameObject.SetActive(false);
		}

		protected virtual void OnActivate()
		{
			ReadState();
		}

		protected virtual void OnDeactivate()
		{
			HideBuyButtons();
		}

		public virtual void Refresh()
		{
			ReadState();
		}

		private void ReadState()
		{
			_level = Env.play.rules.gameState.PlayerData.Level;
			_bundleStatus = AssetBundlePack.GetStatus(storeItem.Get_item_id());
		}

		protected void OnRefreshInvoked()
		{
			Debug.Log("Store item refreshed: " + storeItem.id);
		}

		protected void GenerateBuyButtons()
		{
			HideBuyButtons();
			// Soft currency is tried before hard. A price of zero or less skips that currency, so
			// this makes zero, one or two buttons.
			foreach (CountableItem.Type currency in new[] { CountableItem.Type.sc, CountableItem.Type.hc })
			{
				int price = storeItem.GetPrice(currency);
				if (price > 0)
				{
					StoreBuyButton button = StoreBuyButton.Create();
					Utils.PlaceUnderAndApplyLayer(button.gameObject, GetBuyButtonPosition());
					button.Init(currency, price, OnBuy);
					_buyButtons.Add(button);
				}
			}
		}

		protected virtual void HideBuyButtons()
		{
			// The buttons are destroyed and the list is cleared, so calling GenerateBuyButtons
			// again never stacks new buttons on top of old ones.
			_buyButtons.ForEach(b => Destroy(b.gameObject));
			_buyButtons.Clear();
		}

		protected virtual Transform GetBuyButtonPosition()
		{
			return transform;
		}

		protected virtual void OnBuy(CountableItem.Type currency, int price)
		{
		}
	}
}

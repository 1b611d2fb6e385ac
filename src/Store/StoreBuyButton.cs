/*
 * Price button for a single currency. Init stores the currency, price and callback, writes a
 * localized price text and enables the collider. A click hands the stored currency and price back
 * to that callback.
 */
using System;
using Zenmetor.ContractKiller3.Model;
using Zenmetor.Localization;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class StoreBuyButton : MonoBehaviour
	{
		public UILabel Label;
		public BoxCollider Collider;

		private CountableItem.Type _currency;
		private int _price;
		private Action<CountableItem.Type, int> _onBuy;

		public static StoreBuyButton Create()
		{
			return Utils.LoadAndInstantiate(StoreBuyButtonView.RESOURCE_PATH).GetComponent<StoreBuyButton>();
		}

		public void Init(CountableItem.Type currency, int price, Action<CountableItem.Type, int> onBuy)
		{
			_currency = currency;
			_price = price;
			_onBuy = onBuy;
			// The key is LID_PRICE_ plus the upper-cased currency id, so each currency has its own
			// price format, which price fills in.
			Label.text = Strings.GetStringFormat("LID_PRICE_" + CountableItem.id(currency).ToUpper(), price);
			SetEnabled(true);
		}

		public void InitRegular(StoreItemRef item, Action<CountableItem.Type, int> onBuy)
		{
			// Hard currency is chosen whenever item.hc is above zero; otherwise the price is read
			// in soft currency.
			CountableItem.Type currency = item.hc > 0 ? CountableItem.Type.hc : CountableItem.Type.sc;
			Init(currency, item.GetPrice(currency), onBuy);
		}

		public void SetEnabled(bool enabled)
		{
			// With the collider disabled, clicks no longer reach OnClick.
			Collider.enabled = enabled;
		}

		public void OnClick()
		{
			_onBuy(_currency, _price);
		}
	}
}

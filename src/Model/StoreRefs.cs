using System.Collections.Generic;

namespace Zenmetor.ContractKiller3.Model
{
	public class CountableItem
	{
		public enum Type
		{
			sc,
			hc
		}

		public static string id(Type type) => type.ToString();
	}

	public class StoreItemRef : BaseRef
	{
		public string item;
		public string category;
		public int sc;
		public int hc;
		public int amount;
		public int order;
		public bool hidden;
		public bool redirect_enabled;

		public string Get_item_id() => item;
		public string Get_category_id() => category;
		public string Get_lid() => lid;
		public int Get_amount() => amount;
		public bool Get_hidden() => hidden;
		public bool Get_redirect_enabled() => redirect_enabled;
		public int GetPrice(CountableItem.Type currency) => currency == CountableItem.Type.sc ? sc : hc;
	}

	public class MysteryBoxItemRef
	{
		public string storeItemId;
		public int weight = 1;
	}

	public class MysteryBoxRef : StoreItemRef
	{
		public List<MysteryBoxItemRef> items;
	}

	public class ItemPackRef : StoreItemRef
	{
		public List<string> content;
	}

	public class IAPRef : BaseRef
	{
		public string product_id;
		public string store_item;
		public string most_popular;
		public float sale_ratio;
		public float bonus_percent;
		public bool hidden_if_donator;
		public float default_price;

		public string Get_product_id() => product_id;
		public string Get_store_item_id() => store_item;
		public string Get_most_popular_text_lid() => most_popular;
		public float Get_sale_ratio() => sale_ratio;
		public float Get_bonus_percent() => bonus_percent;
		public bool Get_hidden_if_donator() => hidden_if_donator;
		public float Get_default_price() => default_price;
	}
}

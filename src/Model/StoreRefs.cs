/*
 * Store data read from the store_items, mystery_boxes, item_packs and iaps sections, with getter
 * methods over the fields, plus the currency ids used as inventory keys. Mystery boxes and item
 * packs extend store items, adding weighted entries and a content list.
 */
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

		public static string id(Type type)
		{
			// Returns the member name, so currency keys in InventoryData.Currencies must be
			// exactly "sc" or "hc".
			return type.ToString();
		}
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

		public string Get_item_id()
		{
			return item;
		}

		public string Get_category_id()
		{
			return category;
		}

		public string Get_lid()
		{
			return lid;
		}

		public int Get_amount()
		{
			return amount;
		}

		public bool Get_hidden()
		{
			return hidden;
		}

		public bool Get_redirect_enabled()
		{
			return redirect_enabled;
		}

		public int GetPrice(CountableItem.Type currency)
		{
			// Any currency other than sc gets the hc price; with two members that can only be hc.
			return currency == CountableItem.Type.sc ? sc : hc;
		}
	}

	public class MysteryBoxItemRef
	{
		public string storeItemId;
		/// <summary>
		/// An entry without a weight in the data counts as 1.
		/// </summary>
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

		public string Get_product_id()
		{
			return product_id;
		}

		public string Get_store_item_id()
		{
			return store_item;
		}

		public string Get_most_popular_text_lid()
		{
			return most_popular;
		}

		public float Get_sale_ratio()
		{
			return sale_ratio;
		}

		public float Get_bonus_percent()
		{
			return bonus_percent;
		}

		public bool Get_hidden_if_donator()
		{
			return hidden_if_donator;
		}

		public float Get_default_price()
		{
			return default_price;
		}
	}
}

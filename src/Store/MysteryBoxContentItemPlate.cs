/*
 * A plate for one mystery box entry. Init stores the store item, shows its localised name and uses
 * the "plate_main_prize" sprite for the first plate and "plate" for the rest. The icon is named
 * after the item id.
 */
using Zenmetor.ContractKiller3.Model;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class MysteryBoxContentItemPlate : MonoBehaviour
	{
		public UISprite Widget;
		public UILabel Label;
		public UISprite Icon;

		public StoreItemRef Item { get; private set; }

		public Transform cachedTransform
		{
			get { return transform; }
		}

		public static MysteryBoxContentItemPlate Create()
		{
			return Utils.LoadAndInstantiate(MysteryBoxContentItemPlateView.RESOURCE_PATH).GetComponent<MysteryBoxContentItemPlate>();
		}

		public void Init(StoreItemRef item, bool first)
		{
			Item = item;
			Label.text = Env.play.GetLocalizedName(item);
			Widget.spriteName = first ? "plate_main_prize" : "plate";
			SetRotationState(false);
		}

		public void SetRotationState(bool rotating)
		{
			// While rotating, the icon switches to the item id plus "_blurred", so X becomes
			// X_blurred; Init must run first because Item is read here.
			Icon.spriteName = Item.Get_item_id() + (rotating ? "_blurred" : "");
		}

		public void Remove()
		{
			Destroy(gameObject);
		}
	}
}

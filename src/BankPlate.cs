/*
 * Fills one bank pack plate from its IAP reference. It shows the hard-currency amount and icon
 * from the linked store item and a price. Optional most-popular, sale and bonus badges each appear
 * only when their data is set. Purchase starts the buy for the stored reference.
 */
using Zenmetor.ContractKiller3.Model;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class BankPlate : MonoBehaviour 
	{
        public LabelLocalization HardCurrencyLabel;
        public LabelLocalization PriceLabel;
        public LabelLocalization BonusLabel;
        public StoreItemIcon Icon;

        public GameObject MostPopular;
        public LabelLocalization MostPopularText;
        public GameObject SaleBadge;
        public LabelLocalization SaleText;

	    private IAPRef _iapRef;

        public void Init(IAP.Product product, IAPRef iapRef)
	    {
            _iapRef = iapRef;
            var item = Env.play.reference.Get<StoreItemRef>(_iapRef.Get_store_item_id());
            HardCurrencyLabel.nonLocalizedText = item.Get_amount().ToString("n0");
            PriceLabel.nonLocalizedText = GetPriceOfIAP(iapRef);
            Icon.Init(item);

            string mostPopularText = iapRef.Get_most_popular_text_lid();
            // An empty or missing text id hides the most-popular badge.
            bool mostPopular = !string.IsNullOrEmpty(mostPopularText);
            MostPopular.SetActive(mostPopular);
            if (mostPopular)
            {
                MostPopularText.nonLocalizedText = Localization.Strings.GetString(mostPopularText);
            }

            float sale = iapRef.Get_sale_ratio();
            var isSale = sale > 0;
            SaleBadge.SetActive(isSale);
            if (isSale)
            {
                // The sale ratio is a fraction: 0.25 floors to 25 and shows as a 25 percent sale;
                // the bonus below is converted the same way.
                int salePercent = Mathf.FloorToInt(sale * 100.0f);
                SaleText.nonLocalizedText = Localization.Strings.GetStringFormat("LID_SALE_PERCENT", salePercent);
            }

            float bonusPercent = iapRef.Get_bonus_percent();
            var hasBonus = bonusPercent > 0;
            BonusLabel.gameObject.SetActive(hasBonus);
            if (hasBonus)
            {
                int percent = Mathf.FloorToInt(bonusPercent * 100.0f);
                BonusLabel.nonLocalizedText = Localization.Strings.GetStringFormat("LID_MORE_FREE_PERCENT", percent);
            }
        }

        /// <summary>
        /// Prefers the store's price string, looked up by the lowercased product id. If no prices
        /// have arrived or the id is absent, it falls back to a dollar sign plus the reference
        /// default price.
        /// </summary>
        public string GetPriceOfIAP(IAPRef iapRef)
        {
            string priceString = null;
            if (Env.iaps.ItemsRecieved != null)
            {
                Env.iaps.ItemsRecieved.TryGetValue(iapRef.product_id.ToLower(), out priceString);

            }
            if (priceString != null)
            {
                Debug.Log("DDD: item.price");
                return priceString;
            }
            else
            {
                Debug.Log("DDD: default.price");
                return "$" + iapRef.Get_default_price();
            }

        }

        public void Purchase()
        {
            // With no network reachability the tap does nothing and shows the player no message.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                Env.play.PurchaseIAP(_iapRef);
            }
        }
	}

}

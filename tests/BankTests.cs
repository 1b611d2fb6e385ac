/*
 * Checks the bank dialog through text commands sent to Host. It covers the listed hard-currency
 * packs with their badges, and a paid purchase that grants currency and drops the bought pack from
 * the list.
 */
using System.Linq;
using Example;
using Xunit;
using Zenmetor.ContractKiller3;
using UnityEngine;

public class BankTests : TestSetup
{
	static BankPlate[] Plates
	{
		get { return GameObject.Find("Grid").GetComponentsInChildren<BankPlate>(); }
	}

	static string Listing
	{
		get { return string.Join(" ", Plates.Select(p => p.HardCurrencyLabel.nonLocalizedText + "=" + p.PriceLabel.nonLocalizedText)); }
	}

	[Fact]
	public void ListsValidatedHardCurrencyPacksInItemOrder()
	{
		Host.Start();
		Run("bank", "frames 2");
		Assert.Equal("100=$0.99 550=$4.99 1,200=$9.99", Listing);
		// Plates is read fresh from the Grid object on each access, so index 1 is the second pack
		// in the current listing.
		Assert.Equal("Most popular", Plates[1].MostPopularText.nonLocalizedText);
		Assert.Equal("10% more free", Plates[1].BonusLabel.nonLocalizedText);
		Assert.Equal("-25%", Plates[2].SaleText.nonLocalizedText);
		Assert.False(Plates[0].MostPopular.activeSelf || Plates[0].SaleBadge.activeSelf);
	}

	[Fact]
	public void PaidPurchaseGrantsAndHidesDonatorPack()
	{
		Host.Start();
		Run("bank", "frames 2", "online", "tap BankPlate#3 Purchase");
		// The first tap runs while purchases are unpaid, so the starting 30 hard currency is
		// unchanged.
		Assert.Equal(30, Env.play.rules.HardCurrency);
		IAP.PaysPurchases = true;
		try
		{
			Run("tap BankPlate#3 Purchase", "frames 40");
		}
		finally
		{
			// IAP.PaysPurchases is static and shared by every test in the process, so it is reset
			// in finally even if the run throws.
			IAP.PaysPurchases = false;
		}
		// 30 + 1200 from the third pack = 1230, and that pack then drops out of the listing.
		Assert.Equal(1230, Env.play.rules.HardCurrency);
		Assert.Equal(1, Env.play.rules.gameState.PlayerData.IAPsPurchased);
		Assert.Equal("1,230", Object.FindObjectOfType<BankDialog>().HardCurrencyLabel.nonLocalizedText);
		Assert.Equal("100=$0.99 550=$4.99", Listing);
	}
}

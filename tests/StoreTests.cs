/*
 * Opens store pages for weapons and mystery boxes through Host commands. It checks which plates
 * and buttons show and what buying does to inventory and currencies. It also checks how a
 * three-drop box spin grants its rewards when each one is claimed or when the screen is left.
 */
using System.Linq;
using Example;
using Xunit;
using Zenmetor.ContractKiller3;
using Zenmetor.ContractKiller3.Game.Server;
using UnityEngine;

public class StoreTests : TestSetup
{
	static InventoryData Inv
	{
		get { return Env.play.rules.gameState.Inventory; }
	}

	static int Drops(int sc, int hc)
	{
		// Counts drops from inventory gains over a baseline: one per 500 sc, one per 10 hc, plus
		// one each for owning heavy_1 or sniper_2. For example, +1000 sc and +10 hc with neither
		// weapon gives 2 + 1 = 3, and integer division drops any remainder.
		return (Inv.Amount("sc") - sc) / 500 + (Inv.Amount("hc") - hc) / 10 + (Inv.HasWeapon("heavy_1") ? 1 : 0) + (Inv.HasWeapon("sniper_2") ? 1 : 0);
	}

	[Fact]
	public void OwnedWeaponShowsEquippedAndUpgrade()
	{
		Host.Start();
		Run("store si_assault_1");
		Assert.Equal("Ranger AR", Text("ItemName"));
		Assert.Equal("24", Text("Value"));
		Assert.True(Shown("EquippedPlate") && Shown("UpgradeButton") && Shown("TierPlate"));
		Assert.False(Shown("BuyButton") || Shown("EquipButton") || Shown("LockedPlate"));
		Run("tap UpgradeButton OnUpgrade");
		Assert.True(Shown("IconAssault"));
		Assert.False(Shown("IconSniper") || Shown("IconHeavy") || Shown("IconEnergy"));
	}

	[Fact]
	public void BuyWithEnoughCurrencyOwnsEquipsAndPays()
	{
		Host.Start();
		Run("store si_sniper_1");
		Assert.True(Shown("OrLabel") && Shown("BuyButton"));
		Assert.False(Shown("TierPlate") || Shown("UpgradeButton"));
		Run("tap BuyButton OnClick");
		// A successful buy owns and equips sniper_1 at once and leaves 500 sc.
		Assert.True(Inv.HasWeapon("sniper_1") && Inv.IsItemEquipped("sniper_1"));
		Assert.Equal(500, Inv.Amount("sc"));
		Assert.True(Shown("EquippedPlate") && Shown("UpgradeButton"));
		Assert.False(Shown("BuyButton") || Shown("OrLabel"));
	}

	[Fact]
	public void BuyWithoutEnoughOpensBank()
	{
		Host.Start();
		Inv.Currencies["hc"] = 5;
		// With only 5 hc, BuyButton#2 opens the bank instead, and inventory and currency stay
		// unchanged.
		Run("store si_sniper_1", "tap BuyButton#2 OnClick");
		Assert.NotNull(Object.FindObjectOfType<BankDialog>());
		Assert.False(Inv.HasWeapon("sniper_1"));
		Assert.Equal(5, Inv.Amount("hc"));
	}

	[Fact]
	public void StaleBundleDisablesBuyButtonsUntilLeaderboardsRefresh()
	{
		Host.Start();
		Run("store si_sniper_1", "bundle sniper_1 NotDownloaded", "leaderboards");
		// Both buy buttons' colliders follow the bundle state only after a leaderboards refresh.
		Assert.Equal(new[] { false, false }, Object.FindObjectsOfType<StoreBuyButton>().Select(b => b.Collider.enabled));
		Run("bundle sniper_1 UpToDate", "leaderboards");
		Assert.Equal(new[] { true, true }, Object.FindObjectsOfType<StoreBuyButton>().Select(b => b.Collider.enabled));
	}

	[Theory]
	[InlineData("si_heavy_1", "RedirectLabel", "Mystery box")]
	[InlineData("si_energy_1", "RedirectLabel", "Go to event")]
	[InlineData("si_assault_2", "RedirectLabel", "Special offer")]
	[InlineData("si_sniper_2", "LockedLabel", "Unlocks at level 10")]
	public void RedirectOrLockReplacesBuyButtons(string item, string label, string text)
	{
		Host.Start();
		Run("store " + item);
		Assert.Equal(text, Text(label));
		// Each redirect or lock label replaces the buy button entirely.
		Assert.False(Shown("BuyButton"));
	}

	[Fact]
	public void MysteryBoxOfThreeGrantsEachClaimedDrop()
	{
		Host.Start();
		int sc = Inv.Amount("sc"), hc = Inv.Amount("hc");
		Run("store mb_3", "frames 30");
		Assert.Equal("Spin x1", Text("SpinLabel"));
		float x = GameObject.Find("ScrollView").transform.localPosition.x;
		Run("drag DragCollider 150");
		Assert.Equal(x + 150, GameObject.Find("ScrollView").transform.localPosition.x);
		Run("tap BuyButton OnClick", "frames 30");
		Assert.False(Shown("DragCollider"));
		Run("tap StopButton OnStop");
		// Stopping the spin charges the 25 hc price, so Drops takes hc - 25 as its baseline to
		// keep that cost from counting as a negative drop.
		Assert.Equal(hc - 25, Inv.Amount("hc"));
		for (int i = 0; i < 3; i++)
		{
			Run("frames 100");
			// Before each claim exactly i drops have been granted, and each claim adds one.
			Assert.Equal(i, Drops(sc, hc - 25));
			Run("tap ClaimButton OnClaim", "frames 2");
		}
		Assert.Equal(3, Drops(sc, hc - 25));
		Assert.True(Shown("BuyButtonNormal"));
	}

	[Fact]
	public void LeavingMidSpinGrantsTheRest()
	{
		Host.Start();
		int sc = Inv.Amount("sc"), hc = Inv.Amount("hc");
		Run("store mb_3", "tap BuyButton OnClick", "frames 30", "campaign");
		// Leaving for the campaign mid-spin grants all three drops without any claim.
		Assert.Equal(3, Drops(sc, hc - 25));
	}
}

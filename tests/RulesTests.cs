/*
 * Calls the game rules directly on the started host's state. It checks chapter completion and
 * opening, mission weapon requirements, one equipped weapon per type, mystery box draws and the
 * one-time offer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using Xunit;
using Zenmetor.ContractKiller3;
using Zenmetor.ContractKiller3.Game.Server;
using Zenmetor.ContractKiller3.Modal;
using Zenmetor.ContractKiller3.Model;

public class RulesTests : TestSetup
{
	static GamePlay Play
	{
		get { return Env.play; }
	}

	static InventoryData Inv
	{
		get { return Env.play.rules.gameState.Inventory; }
	}

	static void Complete(string id)
	{
		// Adds a completion entry straight into player data, stamped with the current UTC time,
		// without playing the mission.
		Env.play.rules.gameState.PlayerData.CompletedMissions_02.Add(new CompletedMissionData { Id = id, Time = DateTime.UtcNow });
	}

	[Fact]
	public void ChapterCompletesAndOpensTheNextWithItsKeyMission()
	{
		Host.Start();
		ChapterRef ch1 = Play.reference.Get<ChapterRef>("ch1");
		Assert.False(Play.IsChapterOpen(Play.reference.Get<ChapterRef>("ch2")));
		Complete("m1");
		Complete("m2");
		Assert.False(Play.IsChapterCompleted(ch1));
		// m1 and m2 are not enough, while adding m6 both completes ch1 and opens ch2.
		Complete("m6");
		Assert.True(Play.IsChapterCompleted(ch1) && Play.IsChapterOpen(Play.reference.Get<ChapterRef>("ch2")));
	}

	[Fact]
	public void OwnedWeaponMeetsMissionRequirement()
	{
		Host.Start();
		Inv.Weapons.Add("sniper_1");
		Assert.True(Play.rules.IsMissionRequirementsMet("m2"));
	}

	[Fact]
	public void EquipKeepsOneWeaponPerType()
	{
		Host.Start();
		Inv.Weapons.AddRange(new[] { "sniper_1", "sniper_2" });
		Play.EquipItem("sniper_1");
		Play.EquipItem("sniper_2");
		// assault_1 stays equipped and sniper_2 replaces sniper_1. Neither the already equipped
		// sniper_2 nor heavy_1, which this test never adds, can be equipped.
		Assert.Equal(new[] { "assault_1", "sniper_2" }, Inv.Equipped);
		Assert.False(Play.rules.CanItemBeEquipped("sniper_2") || Play.rules.CanItemBeEquipped("heavy_1"));
	}

	[Fact]
	public void MysteryBoxNeverDrawsAnOwnedWeapon()
	{
		Host.Start();
		Inv.Weapons.Add("heavy_1");
		Inv.Currencies["hc"] = 2500;
		MysteryBoxRef box = Play.reference.Get<MysteryBoxRef>("mb_3");
		List<string> drawn = new List<string>();
		for (int i = 0; i < 100; i++)
		{
			// 100 openings at 25 hc spend exactly the 2500 set above, leaving 0. Each opening
			// yields 3 drops, for 300 in all.
			Play.BuyAndOpenMysteryBox(box, CountableItem.Type.hc, 25, false, drops => drawn.AddRange(drops.Select(d => d.Key)));
		}
		Assert.Equal(300, drawn.Count);
		Assert.DoesNotContain("si_heavy_1", drawn);
		Assert.Equal(0, Inv.Amount("hc"));
	}

	[Fact]
	public void OfferShowsOnceWhenEnoughMissionsAreDone()
	{
		Host.Start();
		Play.TryToShowOneTimeOffer();
		Assert.Null(UnityEngine.Object.FindObjectOfType<StandardDialog>());
		Complete("m1");
		Play.TryToShowOneTimeOffer();
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<StandardDialog>());
		// Once the offer is dismissed with OK, a further call shows nothing.
		Run("tap OKButton OnOK");
		Play.TryToShowOneTimeOffer();
		Assert.Null(UnityEngine.Object.FindObjectOfType<StandardDialog>());
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Zenmetor.ContractKiller3;
using Zenmetor.ContractKiller3.Game.Server;
using Zenmetor.ContractKiller3.Modal;
using Zenmetor.ContractKiller3.Model;
using static Example.Host;

public class RulesTests
{
	static GamePlay Play => Env.play;
	static InventoryData Inv => Env.play.rules.gameState.Inventory;
	static List<CompletedMissionData> Completed => Env.play.rules.gameState.PlayerData.CompletedMissions_02;

	static void Complete(string id, DateTime time) => Completed.Add(new CompletedMissionData { Id = id, Time = time });

	[Fact]
	public void MissionVisibilityAndChapterFollowCompletions()
	{
		Start();
		ChapterRef ch1 = Play.reference.Get<ChapterRef>("ch1");
		Assert.True(Play.IsMissionShown("m1") && !Play.IsMissionShown("m2") && Play.IsMissionShown("m3"));
		Assert.False(Play.IsChapterOpen(Play.reference.Get<ChapterRef>("ch2")));
		Complete("m1", DateTime.UtcNow);
		Assert.True(!Play.IsMissionShown("m1") && Play.IsMissionShown("m2") && !Play.IsMissionShown("m3"));
		Assert.True(Play.IsMissionShown("m1", new List<CompletedMissionData>()));
		Complete("m2", DateTime.UtcNow);
		Assert.False(Play.IsChapterCompleted(ch1));
		Complete("m6", DateTime.UtcNow);
		Assert.True(Play.IsChapterCompleted(ch1) && Play.IsChapterOpen(Play.reference.Get<ChapterRef>("ch2")));
	}

	[Fact]
	public void CooldownAndRequirementsLockMissions()
	{
		Start();
		DateTime done = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		Complete("m4", done);
		Assert.True(Play.rules.IsMissionLockedByTimer("m4", done.AddMinutes(59)));
		Assert.False(Play.rules.IsMissionLockedByTimer("m4", done.AddMinutes(61)));
		Assert.False(Play.rules.IsMissionRequirementsMet("m2"));
		Inv.Weapons.Add("sniper_1");
		Assert.True(Play.rules.IsMissionRequirementsMet("m2"));
	}

	[Fact]
	public void EquipKeepsOneWeaponPerType()
	{
		Start();
		Inv.Weapons.AddRange(new[] { "sniper_1", "sniper_2" });
		Play.EquipItem("sniper_1");
		Play.EquipItem("sniper_2");
		Assert.Equal(new[] { "assault_1", "sniper_2" }, Inv.Equipped);
		Assert.False(Play.rules.CanItemBeEquipped("sniper_2") || Play.rules.CanItemBeEquipped("heavy_1"));
	}

	[Fact]
	public void MysteryBoxNeverDrawsAnOwnedWeapon()
	{
		Start();
		Inv.Weapons.Add("heavy_1");
		Inv.Currencies["hc"] = 2500;
		MysteryBoxRef box = Play.reference.Get<MysteryBoxRef>("mb_3");
		List<string> drawn = new List<string>();
		for (int i = 0; i < 100; i++)
		{
			Play.BuyAndOpenMysteryBox(box, CountableItem.Type.hc, 25, false, drops => drawn.AddRange(drops.Select(d => d.Key)));
		}
		Assert.Equal(300, drawn.Count);
		Assert.DoesNotContain("si_heavy_1", drawn);
		Assert.Equal(0, Inv.Amount("hc"));
	}

	[Fact]
	public void OfferShowsOnceWhenEnoughMissionsAreDone()
	{
		Start();
		Play.TryToShowOneTimeOffer();
		Assert.Null(UnityEngine.Object.FindObjectOfType<StandardDialog>());
		Complete("m1", DateTime.UtcNow);
		Play.TryToShowOneTimeOffer();
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<StandardDialog>());
		Execute("tap OKButton OnOK");
		Play.TryToShowOneTimeOffer();
		Assert.Null(UnityEngine.Object.FindObjectOfType<StandardDialog>());
	}
}

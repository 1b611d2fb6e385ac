/*
 * Opens the campaign map from a saved state written to a temporary JSON file. It checks which
 * mission plates appear and which one is selected. It also checks which side panel or screen a
 * tapped plate leads to under cooldown, weapon and time rules.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using Xunit;
using Zenmetor.ContractKiller3;
using Zenmetor.ContractKiller3.Modal;
using UnityEngine;

public class CampaignTests : TestSetup
{
	static PVECampaignScreen OpenCampaign(string completed, bool justCompleted)
	{
		string file = Path.GetTempFileName();
		// The save holds the given completion entries, 1000 sc, a single assault_1 weapon, a
		// LastMissionCompleted flag and a fixed current time of 01:00. The loop then waits up to
		// 600 frames for the map to stop reorganizing, and the assert fails if it never does.
		File.WriteAllText(file, "{\"PlayerData\": {\"CompletedMissions_02\": [" + completed + "]}, \"Inventory\": {\"Currencies\": {\"sc\": 1000}, \"Weapons\": [\"assault_1\"]}, \"StaticData\": {\"LastMissionCompleted\": " + (justCompleted ? "true" : "false") + "}, \"Now\": \"2024-01-01T01:00:00Z\"}");
		Host.Start(file);
		Run("campaign");
		PVECampaignScreen screen = UnityEngine.Object.FindObjectOfType<PVECampaignScreen>();
		for (int i = 0; i < 600 && screen.IsReorganizing; i++)
		{
			Run("frames 1");
		}
		Assert.False(screen.IsReorganizing);
		return screen;
	}

	static string Done(string id, string time)
	{
		return "{\"Id\": \"" + id + "\", \"Time\": \"2024-01-01T" + time + ":00Z\"}";
	}

	[Fact]
	public void CompletionRevealsAndHidesMissionsThenSelectsRecommended()
	{
		PVECampaignScreen screen = OpenCampaign(Done("m1", "00:00"), true);
		MissionNodePlate[] shown = UnityEngine.Object.FindObjectsOfType<MissionNodePlate>();
		// OrderBy puts null first, so the expected set is one plate with no mission plus m2, m4
		// and m5.
		Assert.Equal(new[] { null, "m2", "m4", "m5" }, shown.Select(p => p.CurrentMission != null ? p.CurrentMission.id : null).OrderBy(id => id));
		Vector3 selector = GameObject.Find("CampaignSelection").transform.localPosition;
		// The selected plate is the one sharing the CampaignSelection marker's local position.
		MissionNodePlate selected = shown.Single(p => p.transform.localPosition == selector);
		Assert.Equal("m2", selected.CurrentMission.id);
		Assert.True(selected.RecommendedMark.activeSelf);
		Assert.Equal("Story 1/3", Text("IntelPlate"));
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<StandardDialog>());
		int inits = 0;
		Run("campaign");
		// Init is hooked after the first reopen, and the callback must then run exactly once
		// across another reopen and 400 frames.
		screen.Init(s => inits++);
		Run("frames 200", "campaign", "frames 200");
		Assert.Equal(1, inits);
	}

	[Fact]
	public void PlateOpensPanelByRules()
	{
		PVECampaignScreen screen = OpenCampaign(Done("m1", "00:00") + "," + Done("m4", "00:50"), false);
		Run("tap MissionNodePlate#1 OnClick");
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<CampaignScreenSidePanelWeaponLock>());
		Run("tap MissionNodePlate#2 OnClick");
		Run("frames 20");
		Assert.Null(UnityEngine.Object.FindObjectOfType<CampaignScreenSidePanelWeaponLock>());
		// m4 finished at 00:50 and the clock reads 01:00, so ten minutes in the label shows 50
		// minutes left. Moving server time an hour ahead then lets the same plate open the
		// briefing.
		Assert.Equal("Available again in 00:50:00", Text("Info"));
		Env.serverTime.Fixed = Env.serverTime.UtcNow.AddHours(1);
		Run("tap CampaignMap OnMapPress false");
		Run("tap MissionNodePlate#2 OnClick");
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<CampaignScreenSidePanelBriefing>());
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// Console output is captured so the mission-loading log line can be checked, then the
		// previous writer is put back.
		Console.SetOut(log);
		Run("tap PlayButton OnPlay");
		Console.SetOut(console);
		Assert.Contains("Loading mission m4", log.ToString());
		Run("tap MissionNodePlate#3 OnClick");
		Assert.IsType<PVPLandingScreen>(ScreensManager.Instance.Current);
		Run("campaign");
		Run("frames 100");
		Assert.NotNull(GameObject.Find("ChapterButton"));
	}
}

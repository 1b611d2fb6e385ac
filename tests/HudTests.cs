/*
 * Drives the HUD through Host commands and direct plate messages to check unit plates. It covers a
 * pool capped at thirty, distance tags, screen placement and scaling, and the charge, zoom and
 * weapon-switch controls.
 */
using System;
using System.Linq;
using Example;
using Xunit;
using Zenmetor.Actor;
using Zenmetor.ContractKiller3;
using Zenmetor.ContractKiller3.HUD;
using Zenmetor.ContractKiller3.Host;
using UnityEngine;

public class HudTests : TestSetup
{
	static int Count(string name)
	{
		// FindObjectsOfType returns only active objects, so hidden parts are not counted.
		return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
	}

	static void Plate(DestructibleActor actor)
	{
		// Sends a name-plate request straight to the messenger without going through Host, so a
		// failure surfaces as an exception in the test.
		GameMessenger.Get<MessageUnitPlatePart>().Send(UnitPlate.PlateType.Name, true, actor);
	}

	[Fact]
	public void PoolHoldsThirtyPlates()
	{
		Host.Start();
		Run("hud");
		for (int i = 1; i <= 31; i++)
		{
			Run($"unit u{i} 0 0 20");
		}
		for (int i = 1; i <= 30; i++)
		{
			Run($"plate u{i} name on");
		}
		Assert.Equal(30, Count("UnitPlate"));
		// With thirty plates in use, a request for a 31st throws InvalidOperationException.
		Assert.Throws<InvalidOperationException>(() => Plate(GameObject.Find("u31").GetComponent<Unit>()));
		// Removing u1 frees a plate that u31 then takes, keeping the count at 30. Turning u2's
		// name off leaves 29 Name parts.
		Run("remove u1", "plate u31 name on", "plate u2 name off", "frames 1");
		Assert.Equal(30, Count("UnitPlate"));
		Assert.Equal(29, Count("Name"));
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<UILabel>(), l => l.text == "u31");
		Run("reset");
		Assert.Equal(0, Count("UnitPlate"));
	}

	[Fact]
	public void RangeTagShowsWholeMetresOfUnits()
	{
		Host.Start();
		Run("hud", "unit bob 0 0 12.7", "plate bob marker on");
		Plate(new GameObject("crate").AddComponent<DestructibleActor>());
		Run("frames 1", "distance", "frames 1");
		// The crate's name plate adds no distance tag, so one label is counted.
		Assert.Equal(1, Count("DistanceLabel"));
		// A distance of 12.7 shows as 12m, so the value is cut to whole metres rather than
		// rounded.
		Assert.Equal("12m", Text("DistanceLabel"));
		Run("unit bob 0 0 20", "frames 1");
		Assert.Equal("20m", Text("DistanceLabel"));
		Run("unit ann 0 0 5", "plate ann marker on", "frames 1");
		Assert.Equal(2, Count("DistanceLabel"));
		Run("distance");
		// A second "distance" command hides the labels again.
		Assert.False(Shown("DistanceLabel"));
	}

	[Fact]
	public void PlateFollowsAndScalesWithItsUnit()
	{
		Host.Start();
		Run("hud", "unit bob 5 0 30", "plate bob name on", "frames 1");
		Transform plate = GameObject.Find("UnitPlate").transform;
		// At distance 30 with the default field of view the plate scales to 0.9. After the field
		// of view is narrowed to 30 at distance 100, it scales to 0.78.
		Assert.Equal(0.9f, plate.localScale.x, 3);
		Assert.InRange(plate.position.x, 92f, 93f);
		GameplayController.PlayerController.PlayerCameraController.Camera.fieldOfView = 30;
		Run("unit bob 5 0 100", "frames 1");
		Assert.Equal(0.78f, plate.localScale.x, 3);
		Run("unit ann 0 0 30", "plate ann name on");
		// Destroying ann's plate must leave bob's plate content shown. Moving bob to z = -5 then
		// hides it.
		UnityEngine.Object.Destroy(UnityEngine.Object.FindObjectsOfType<UnitPlate>().First(p => p.transform != plate).gameObject);
		Assert.True(Shown("Content"));
		Run("unit bob 5 0 -5", "frames 1");
		Assert.False(Shown("Content"));
	}

	[Fact]
	public void ChargeIndicatorMarksCharges()
	{
		Host.Start();
		Run("hud", "weapon energy_1", "charging 0.6");
		// Charging energy_1 to 0.6 marks 3 of 5 charges, each marked sprite 36 wide. Charging to
		// 0.1, or firing, hides the indicator, while assault_1 reports 5 after a full charge and a
		// shot.
		Assert.Equal("3", Text("ChargeCount"));
		Assert.Equal(3, Count("Marked"));
		Assert.Equal(2, Count("Unmarked"));
		Assert.Equal(36, GameObject.Find("Marked").GetComponent<UIWidget>().width);
		Run("charging 0.1");
		Assert.False(Shown("ChargeIndicator"));
		Run("charging 1", "fire");
		Assert.False(Shown("ChargeIndicator"));
		Run("weapon assault_1", "charging 1", "fire");
		Assert.Equal("5", Text("ChargeCount"));
	}

	[Fact]
	public void ZoomButtonNeedsScopeAndTutorialElement()
	{
		Host.Start();
		Run("hud", "weapon sniper_1");
		Assert.True(Shown("ZoomButton"));
		Run("weapon assault_1");
		Assert.False(Shown("ZoomButton"));
		// With the tutorial on, the button shows only when ZoomButton is named as an allowed
		// element.
		Run("tutorial on", "weapon sniper_1");
		Assert.False(Shown("ZoomButton"));
		Run("tutorial on ZoomButton", "weapon sniper_1");
		Assert.True(Shown("ZoomButton"));
	}

	[Fact]
	public void SwitchButtonFollowsItsMessage()
	{
		Host.Start();
		Run("hud", "switch off");
		Assert.False(Shown("WeaponSwitchButton"));
		Run("switch on");
		Assert.True(Shown("WeaponSwitchButton"));
	}
}

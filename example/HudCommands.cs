/*
 * Adds HUD test commands to Host's command table: opening the gameplay HUD, swapping the player
 * weapon, placing units, and sending the game's HUD messages with values parsed from the typed
 * arguments. OpenHud has to run after Host.Start. It attaches controllers to the "Player Camera"
 * and "UI Root" objects that Host builds. It also stores the HUD instance that SetTutorial
 * searches, so the tutorial command needs the HUD opened first.
 */
using System;
using System.Globalization;
using Zenmetor.Actor;
using Zenmetor.ContractKiller3;
using Zenmetor.ContractKiller3.HUD;
using Zenmetor.ContractKiller3.Host;
using UnityEngine;

namespace Example
{
	public static class HudCommands
	{
		private static GameObject _hud;
		private static PlayerWeapon _weapon;

		/// <summary>
		/// Each lambda gets the whole split line, so a[0] is the command word and a[1] onward are
		/// its arguments. A missing argument throws IndexOutOfRangeException, which Host.Execute
		/// reports as wrong arguments.
		/// </summary>
		public static void Register()
		{
			Host.Commands["hud"] = a => OpenHud();
			Host.Commands["weapon"] = a => ChangeWeapon(a[1]);
			Host.Commands["charging"] = a => GameMessenger.Get<MessageWeaponCharging>().Send(Number(a[1]));
			Host.Commands["fire"] = a => GameMessenger.Get<MessageInput>().Send(MessageInput.Type.Fire, true);
			Host.Commands["switch"] = a => GameMessenger.Get<MessageWeaponSwitchButtonVisibility>().Send(a[1] == "on");
			Host.Commands["unit"] = a => PlaceUnit(a[1], new Vector3(Number(a[2]), Number(a[3]), Number(a[4])));
			// Arguments are the unit name, the plate type (matched ignoring case), and "on" for on
			// or any other word for off.
			Host.Commands["plate"] = a => GameMessenger.Get<MessageUnitPlatePart>().Send(Enum.Parse<UnitPlate.PlateType>(a[2], true), a[3] == "on", FindUnit(a[1]));
			Host.Commands["remove"] = a => GameMessenger.Get<MessageUnitPlateRemove>().Send(FindUnit(a[1]));
			Host.Commands["distance"] = a => GameMessenger.Get<MessageDistanceToEnemyVisibilityChanged>().Send();
			Host.Commands["reset"] = a => GameMessenger.Get<MessageHUDReset>().Send();
			Host.Commands["tutorial"] = a => SetTutorial(a[1] == "on", a.Length > 2 ? a[2] : null);
		}

		private static void OpenHud()
		{
			GameObject camera = GameObject.Find("Player Camera");
			camera.AddComponent<PlayerCameraController>();
			camera.AddComponent<PlayerController>();
			new GameObject("Gameplay").AddComponent<GameplayController>();
			_hud = Utils.LoadAndInstantiate(HUDView.RESOURCE_PATH);
			Utils.PlaceUnderAndApplyLayer(_hud, GameObject.Find("UI Root").transform);
			_hud.SetActive(true);
			// The charge indicator subscribes on Start: the scene runs a frame before gameplay begins.
			Host.RunFrames(1);
		}

		/// <summary>
		/// The previous weapon object is destroyed before the new one is created, so at most one
		/// weapon made here is kept in _weapon. The message carries the new weapon.
		/// </summary>
		private static void ChangeWeapon(string weaponId)
		{
			if (_weapon != null)
			{
				UnityEngine.Object.Destroy(_weapon.gameObject);
			}
			_weapon = PlayerWeapon.Create(weaponId);
			GameMessenger.Get<MessagePlayerWeaponChangeStarted>().Send(_weapon);
		}

		/// <summary>
		/// An object with this name is reused only if it already carries a Unit. Otherwise a fresh
		/// object is built with a Unit linked to its own DistanceToPlayerBehaviour, and then it is
		/// moved to the position.
		/// </summary>
		private static void PlaceUnit(string name, Vector3 position)
		{
			GameObject unit = GameObject.Find(name);
			if (unit == null || unit.GetComponent<Unit>() == null)
			{
				unit = new GameObject(name);
				unit.AddComponent<Unit>().distanceToPlayerBehaviour = unit.AddComponent<DistanceToPlayerBehaviour>();
			}
			unit.transform.position = position;
		}

		/// <summary>
		/// Only the element whose name equals shownElement becomes visible, and inactive children
		/// are included in the search. A null name hides all of them.
		/// </summary>
		private static void SetTutorial(bool inProgress, string shownElement)
		{
			TutorialProps.InProgress = inProgress;
			foreach (TutorialElement element in _hud.GetComponentsInChildren<TutorialElement>(true))
			{
				element.Visible = element.name == shownElement;
			}
		}

		private static Unit FindUnit(string name)
		{
			return Host.Find(name).GetComponent<Unit>();
		}

		/// <summary>
		/// Invariant culture makes "1.5" parse the same way under every system locale.
		/// </summary>
		private static float Number(string value)
		{
			return float.Parse(value, CultureInfo.InvariantCulture);
		}
	}
}

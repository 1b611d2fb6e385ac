/*
 * Small service classes held by Env: a clock that can be pinned to a saved time, a holder for two
 * persisted flags, and three popup triggers that each pass a fixed offer id to
 * Env.play.TryToShowOffer. The weapon helpers add a weapon's base parameters to the upgrades the
 * player owns for it. All of these depend on Env.play, which GameStart.Run assigns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmetor.ContractKiller3.Model;

namespace Zenmetor.ContractKiller3
{
	public class ServerTime
	{
		public DateTime? Fixed;

		public DateTime UtcNow
		{
			get { return Fixed.HasValue ? Fixed.Value : DateTime.UtcNow; }
		}
	}

	public class StaticData
	{
		public bool LastMissionCompleted;
		public bool MapChangesShowed;
	}

	public class OffersManager
	{
		public void TryShowLimitedTimeOfferPopup()
		{
			Env.play.TryToShowOffer("limited_offer");
		}
	}

	public class NotificationsManager
	{
		public void TryShowEnableAnyNotificationsPopup()
		{
			Env.play.TryToShowOffer("notifications");
		}
	}

	public class EventsManager
	{
		public void TryShowNewVIPEventPopup()
		{
			Env.play.TryToShowOffer("vip_event");
		}
	}

	public class PlayerProfile
	{
		public PlayerWeaponDescriptor GetWeapon(string weaponId)
		{
			// Passes the full list of owned upgrades; GetUpgradesRef narrows it to this weapon's
			// upgrades.
			return new PlayerWeaponDescriptor(weaponId, InventoryUtils.GetUpgradesRef<WeaponUpgradeRef>(Env.play.reference, Env.play.rules.gameState.Inventory.GetWeaponUpgrades(), weaponId));
		}
	}

	public class PlayerWeaponDescriptor
	{
		public readonly PlayerWeaponRef weapon;
		public readonly List<WeaponUpgradeRef> upgrades;

		public PlayerWeaponDescriptor(string weaponId, List<WeaponUpgradeRef> upgrades)
		{
			weapon = Env.play.reference.Get<PlayerWeaponRef>(weaponId);
			this.upgrades = upgrades;
		}

		public float GetParameter(string parameterId)
		{
			float value;
			weapon.parameters.TryGetValue(parameterId, out value);
			// A parameter missing from the weapon counts as 0, so upgrades alone can supply it.
			// Example: base damage 10 plus damage upgrades of 2 and 3 gives 15.
			return value + upgrades.Where(u => u.parameter == parameterId).Sum(u => u.value);
		}
	}

	public static class InventoryUtils
	{
		public static List<T> GetUpgradesRef<T>(Reference reference, List<string> upgrades, string itemId) where T : BaseRef
		{
			// Ids unknown to the reference give null from Get, which the type test drops, as it
			// drops other ref kinds and upgrades of other weapons.
			return upgrades.Select(reference.Get<T>).Where(u => u is WeaponUpgradeRef && (u as WeaponUpgradeRef).weapon == itemId).ToList();
		}
	}

	public static class Calculator
	{
		public static string GetOriginNavigation()
		{
			// The first active and enabled BaseScreen found supplies the name; with none found,
			// "main" is returned.
			BaseScreen screen = UnityEngine.Object.FindObjectsOfType<BaseScreen>().FirstOrDefault(s => s.isActiveAndEnabled);
			return screen != null ? screen.GetScreenName() : "main";
		}
	}
}

/*
 * The serialisable player state that GameStart.Run loads from a save file or from the new-player
 * template. It holds the level, the purchase count, the mission completion history, offers, the
 * inventory and two static flags. InventoryData answers ownership by exact list membership and
 * does not prevent duplicates.
 */
using System;
using System.Collections.Generic;

namespace Zenmetor.ContractKiller3.Game.Server
{
	public class GameState
	{
		public PlayerData PlayerData = new PlayerData();
		public InventoryData Inventory = new InventoryData();
		public StaticData StaticData = new StaticData();
		/// <summary>
		/// When set, ServerTime is pinned to this value for the session.
		/// </summary>
		public DateTime? Now;
	}

	public class PlayerData
	{
		public int Level = 1;
		public int IAPsPurchased;
		public List<CompletedMissionData> CompletedMissions_02 = new List<CompletedMissionData>();
		public List<string> Offers = new List<string>();
	}

	public class CompletedMissionData
	{
		public string Id;
		public DateTime Time;
	}

	public class InventoryData
	{
		public Dictionary<string, int> Currencies = new Dictionary<string, int>();
		public List<string> Weapons = new List<string>();
		public List<string> Equipped = new List<string>();
		public List<string> Upgrades = new List<string>();

		public int Amount(string id)
		{
			int n;
			// A currency with no entry reads as 0.
			return Currencies.TryGetValue(id, out n) ? n : 0;
		}

		public bool HasWeapon(string weaponId)
		{
			return Weapons.Contains(weaponId);
		}

		public bool HasItem(string itemId)
		{
			return Weapons.Contains(itemId) || Upgrades.Contains(itemId);
		}

		public bool IsItemEquipped(string itemId)
		{
			return Equipped.Contains(itemId);
		}

		public List<string> GetWeaponUpgrades()
		{
			// Returns the live list rather than a copy, so changes made by the caller change the
			// inventory.
			return Upgrades;
		}
	}
}

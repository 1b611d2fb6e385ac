/*
 * Answers rule questions about the player by combining static reference data with the mutable game
 * state. It covers currency balances, whether an id is a weapon, mission gating by required weapon
 * and by per-mission cooldown, and whether an item may be granted, added or equipped. Nothing here
 * changes the state; callers act on the answers.
 */
using System;
using System.Linq;
using Zenmetor.ContractKiller3.Game.Server;
using Zenmetor.ContractKiller3.Model;

namespace Zenmetor.ContractKiller3
{
	public class GameRules
	{
		public readonly GameState gameState;
		private readonly Reference _reference;

		public GameRules(Reference reference, GameState state)
		{
			_reference = reference;
			gameState = state;
		}

		public int SoftCurrency
		{
			get { return gameState.Inventory.Amount(CountableItem.id(CountableItem.Type.sc)); }
		}

		public int HardCurrency
		{
			get { return gameState.Inventory.Amount(CountableItem.id(CountableItem.Type.hc)); }
		}

		public bool IsWeapon(string itemId)
		{
			return _reference.Get<PlayerWeaponRef>(itemId) != null;
		}

		public bool IsMissionRequirementsMet(string missionId)
		{
			string weapon = _reference.Get<MissionRef>(missionId).required_weapon;
			return weapon == null || gameState.Inventory.HasWeapon(weapon);
		}

		public TimeSpan GetCooldownLeft(string missionId, DateTime utcNow)
		{
			// When a mission was completed more than once, the last-listed completion is the one
			// used.
			CompletedMissionData last = gameState.PlayerData.CompletedMissions_02.LastOrDefault(c => c.Id == missionId);
			if (last == null)
			{
				return TimeSpan.Zero;
			}
			// Example: completed at 12:00:00 with a cooldown of 600 seconds, at 12:04:00 this
			// gives 6 minutes; at 12:11:00 it is negative and is clamped to zero.
			TimeSpan left = last.Time.AddSeconds(_reference.Get<MissionRef>(missionId).cooldown) - utcNow;
			return left > TimeSpan.Zero ? left : TimeSpan.Zero;
		}

		public bool IsMissionLockedByTimer(string missionId, DateTime utcNow)
		{
			return GetCooldownLeft(missionId, utcNow) > TimeSpan.Zero;
		}

		public bool CanBeGranted(string itemId)
		{
			// Only owned weapons block granting, whereas CanBeAdded below also checks owned
			// upgrades.
			return !gameState.Inventory.HasWeapon(itemId);
		}

		public bool CanBeAdded(string itemId)
		{
			return !gameState.Inventory.HasItem(itemId);
		}

		public bool CanItemBeEquipped(string itemId)
		{
			return IsWeapon(itemId) && gameState.Inventory.HasWeapon(itemId) && !gameState.Inventory.IsItemEquipped(itemId);
		}
	}
}

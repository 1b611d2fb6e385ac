/*
 * Game rules facade over the reference data and the saved game state. It grants items and
 * currencies, and handles purchases, store buys and mystery box draws. From the completed missions
 * list it decides which missions, chapters, offers and story dialogs apply, and it answers
 * questions about weapon power and equipment. Purchases and buys all end in Grant, which updates
 * the inventory and sends MessageCountableAmountChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmetor.ContractKiller3.Game.Server;
using Zenmetor.ContractKiller3.Modal;
using Zenmetor.ContractKiller3.Model;
using Zenmetor.Localization;
using UnityEngine;
using Random = System.Random;

namespace Zenmetor.ContractKiller3
{
	public class GamePlay
	{
		public readonly Reference reference;
		public readonly GameRules rules;
		public Random random = new Random();

		private InventoryData Inventory
		{
			get { return rules.gameState.Inventory; }
		}

		private PlayerData Player
		{
			get { return rules.gameState.PlayerData; }
		}

		public GamePlay(Reference reference, GameState state)
		{
			this.reference = reference;
			rules = new GameRules(reference, state);
		}

		public int CompareIAPsByItemOrder(IAPRef a, IAPRef b)
		{
			return reference.Get<StoreItemRef>(a.store_item).order.CompareTo(reference.Get<StoreItemRef>(b.store_item).order);
		}

		/// <summary>
		/// An unpaid result only logs. A paid one counts the purchase and grants the store item's
		/// item and amount.
		/// </summary>
		public void PurchaseIAP(IAPRef iap)
		{
			IAP.PurchaseProduct(iap.product_id, paid =>
			{
				Debug.Log("Purchase " + iap.product_id + ": " + (paid ? "paid" : "not paid"));
				if (paid)
				{
					StoreItemRef item = reference.Get<StoreItemRef>(iap.store_item);
					Player.IAPsPurchased++;
					Grant(item.item, item.amount);
					GameMessenger.Get<MessageIAPPurchaised>().Send();
				}
			});
		}

		/// <summary>
		/// Weapons are added to the weapon list and reported with amount 1. Anything else changes
		/// its stored count by amount, which may be negative, and the message carries the new
		/// total, e.g. 100 plus -30 sends 70.
		/// </summary>
		public void Grant(string itemId, int amount)
		{
			if (rules.IsWeapon(itemId))
			{
				Inventory.Weapons.Add(itemId);
				amount = 1;
			}
			else
			{
				amount = Inventory.Currencies[itemId] = Inventory.Amount(itemId) + amount;
			}
			GameMessenger.Get<MessageCountableAmountChanged>().Send(itemId, amount);
		}

		public bool IsMissionShown(string missionId)
		{
			return IsMissionShown(missionId, Player.CompletedMissions_02);
		}

		/// <summary>
		/// An unknown id is never shown. Otherwise the mission needs its shown_after mission
		/// completed, if set, and its hidden_after mission not completed, if set.
		/// </summary>
		public bool IsMissionShown(string missionId, List<CompletedMissionData> completedMissions)
		{
			MissionRef m = reference.Get<MissionRef>(missionId);
			return m != null && (m.shown_after == null || IsCompleted(m.shown_after, completedMissions))
				&& (m.hidden_after == null || !IsCompleted(m.hidden_after, completedMissions));
		}

		private static bool IsCompleted(string missionId, List<CompletedMissionData> completedMissions)
		{
			return completedMissions.Any(c => c.Id == missionId);
		}

		/// <summary>
		/// True when every story mission of the chapter is completed, and so also for a chapter
		/// with no story missions.
		/// </summary>
		public bool IsChapterCompleted(ChapterRef chapter)
		{
			return reference.GetAll<MissionRef>().All(m => m.chapter_ref != chapter || m.mission_type != MissionType.story || IsCompleted(m.id, Player.CompletedMissions_02));
		}

		public bool IsChapterOpen(ChapterRef chapter)
		{
			return chapter.open_after == null || IsCompleted(chapter.open_after, Player.CompletedMissions_02);
		}

		public void TryToShowOneTimeOffer()
		{
			TryToShowOffer("one_time_offer");
		}

		public void TryToShowCVAOffer()
		{
			TryToShowOffer("cva_offer");
		}

		/// <summary>
		/// The offer must still be pending for the player, and the completed mission count must
		/// reach the reference value named "&lt;offerId&gt;_missions". Removing the offer means it
		/// is shown once. "cva_offer" uses the strings "LID_CVA_OFFER" and "LID_CVA_OFFER_TEXT".
		/// </summary>
		public void TryToShowOffer(string offerId)
		{
			if (Player.Offers.Contains(offerId) && Player.CompletedMissions_02.Count >= RefUtils.GetFloat(reference, offerId + "_missions"))
			{
				Player.Offers.Remove(offerId);
				string lid = "LID_" + offerId.ToUpper();
				StandardDialog.CreateOK(Strings.GetString(lid), Strings.GetString(lid + "_TEXT"));
			}
		}

		public void TryToShowStoryDialog(string missionId, StoryDialogRef.Placement placement)
		{
			StoryDialogRef dialog = reference.GetAll<StoryDialogRef>().Find(d => d.mission == missionId && d.placement == placement);
			if (dialog != null)
			{
				StandardDialog.CreateOK(Strings.GetString(dialog.lid), Strings.GetString(dialog.text));
			}
		}

		/// <summary>
		/// Only checks the balance; paying is left to onBuy, such as BuyWeapon, and a short balance
		/// opens the bank dialog instead.
		/// </summary>
		public void TryToBuy(StoreItemRef item, CountableItem.Type currency, int price, bool withConversion, Action<StoreItemRef, CountableItem.Type, int, bool> onBuy)
		{
			if (Inventory.Amount(CountableItem.id(currency)) >= price)
			{
				onBuy(item, currency, price, withConversion);
			}
			else
			{
				BankDialog.Create();
			}
		}

		private void Pay(CountableItem.Type currency, int price)
		{
			Grant(CountableItem.id(currency), -price);
		}

		public void BuyWeapon(StoreItemRef item, CountableItem.Type currency, int price, bool withConversion)
		{
			Pay(currency, price);
			Grant(item.item, 1);
		}

		/// <summary>
		/// The box must be a MysteryBoxRef. Each of its amount draws picks from entries whose store
		/// item exists, can be granted and is not a weapon already drawn from this box; drawing
		/// stops early when no entry remains. Items are not granted here: each drop is returned as
		/// its store item id with an action that grants it when invoked.
		/// </summary>
		public void BuyAndOpenMysteryBox(StoreItemRef mysteryBox, CountableItem.Type currency, int price, bool withConversion, Action<List<KeyValuePair<string, Action>>> onItemGiven)
		{
			Pay(currency, price);
			List<KeyValuePair<string, Action>> drops = new List<KeyValuePair<string, Action>>();
			List<string> drawnWeapons = new List<string>();
			for (int i = 0; i < mysteryBox.amount; i++)
			{
				List<MysteryBoxItemRef> pool = ((MysteryBoxRef)mysteryBox).items.FindAll(d =>
				{
					StoreItemRef s = reference.Get<StoreItemRef>(d.storeItemId);
					return s != null && rules.CanBeGranted(s.item) && !drawnWeapons.Contains(s.item);
				});
				if (pool.Count == 0)
				{
					break;
				}
				// Weighted choice: with weights 5, 3 and 2 the roll is 0 to 9. A roll of 6 leaves
				// 1 after the first weight and -2 after the second, so the second entry is picked.
				int roll = random.Next(pool.Sum(d => d.weight));
				StoreItemRef drop = reference.Get<StoreItemRef>(pool.First(d => (roll -= d.weight) < 0).storeItemId);
				if (rules.IsWeapon(drop.item))
				{
					drawnWeapons.Add(drop.item);
				}
				drops.Add(new KeyValuePair<string, Action>(drop.id, () => Grant(drop.item, drop.amount)));
			}
			onItemGiven(drops);
		}

		public string GetLocalizedName(StoreItemRef item)
		{
			return Strings.GetString(item.lid);
		}

		private IEnumerable<WeaponUpgradeRef> InstalledUpgrades(string weaponId)
		{
			return InventoryUtils.GetUpgradesRef<WeaponUpgradeRef>(reference, Inventory.Upgrades, weaponId);
		}

		/// <summary>
		/// Base power plus the power of each upgrade installed on that weapon.
		/// </summary>
		public int GetShownPower(PlayerWeaponRef weapon)
		{
			return weapon.power + InstalledUpgrades(weapon.id).Sum(u => u.power);
		}

		public bool IsWeaponUpgraded(string weaponId)
		{
			return InstalledUpgrades(weaponId).Any();
		}

		public int GetMaxUpgradesPower(string weaponId)
		{
			return reference.GetAll<WeaponUpgradeRef>().Where(u => u.weapon == weaponId).Sum(u => u.power);
		}

		public float GetTier(string weaponId)
		{
			PlayerWeaponRef weapon = reference.Get<PlayerWeaponRef>(weaponId);
			return weapon != null ? weapon.tier : 0f;
		}

		public int GetUnlockLevel(StoreItemRef item)
		{
			PlayerWeaponRef weapon = reference.Get<PlayerWeaponRef>(item.item);
			return weapon != null ? weapon.unlock_level : 0;
		}

		public MysteryBoxRef GetMysteryBoxWithContent(StoreItemRef item)
		{
			return reference.GetAll<MysteryBoxRef>().Find(b => b.items.Any(d => d.storeItemId == item.id));
		}

		public PVPEventRef GetCurrentEventWithReward(StoreItemRef item)
		{
			DateTime now = Env.serverTime.UtcNow;
			// The event must be running at server time, with the start inclusive and the end
			// exclusive.
			return reference.GetAll<PVPEventRef>().Find(e => e.start <= now && now < e.end && e.rewards.Contains(item.id));
		}

		public ItemPackRef GetItemPackWithContent(StoreItemRef item)
		{
			return reference.GetAll<ItemPackRef>().Find(p => p.content.Contains(item.id));
		}

		/// <summary>
		/// The item must be a player weapon. Any equipped weapon of the same type is removed first,
		/// so one weapon per type stays equipped.
		/// </summary>
		public void EquipItem(string itemId)
		{
			WeaponType type = reference.Get<PlayerWeaponRef>(itemId).type;
			Inventory.Equipped.RemoveAll(e =>
			{
				PlayerWeaponRef equipped = reference.Get<PlayerWeaponRef>(e);
				return equipped != null && equipped.type == type;
			});
			Inventory.Equipped.Add(itemId);
		}
	}
}

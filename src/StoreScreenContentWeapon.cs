/*
 * Runs the weapon store page. Activation resolves the weapon from the store item and loads its
 * model only when the asset bundle is up to date. It fills four parameter plates chosen by weapon
 * type, then shows power, tier and buttons. UpdateButtons decides visibility for the redirect,
 * lock, buy, equip and upgrade controls. Refresh, which leaderboard updates also trigger, reruns
 * it. A purchase runs TryToBuy and then Buy, which equips the weapon when the rules allow and
 * refreshes the page.
 */
using System.Collections.Generic;
using System.Linq;
using DLC;
using Zenmetor.ContractKiller3.Game.Server;
using Zenmetor.ContractKiller3.Model;
using Zenmetor.Localization;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class StoreScreenContentWeapon : StoreScreenContent, Message.ISubscriber,
		MessageLeaderboardsUpdated.ISubscriber
	{
		public LabelLocalization ItemName;
		public LabelLocalization PowerLabelLocalization;
		public LabelLocalization MaxPowerLabelLocalization;
		public UILabel PowerLabel;
		public Color PowerColor;
		public Color UpgradedPowerColor;
		public GameObject TierPlate;
		public LabelLocalization TierLabel;
		public List<WeaponParameterPlate> Parameters;
		public GameObject EquipButton;
		public GameObject EquippedPlate;
		public GameObject UpgradeButton;
		public GameObject RedirectButton;
		public LabelLocalization RedirectButtonLabel;
		public LabelLocalization OrLabel;
		public GameObject LockedPlate;
		public LabelLocalization LockedLabel;
		public StoreScreenModelRotator ModelRotator;
		public Transform TopButtonPosition;
		public Transform BottomButtonPosition;

		private PlayerWeaponRef _weapon;

		/// <summary>
		/// A store item matches only when its item id resolves to a PlayerWeaponRef in reference
		/// data.
		/// </summary>
		public override bool IsForStoreItem(StoreItemRef storeItem)
		{
			string itemId = storeItem.Get_item_id();
			EntityRef weapon = Env.play.reference.Get<EntityRef>(itemId);
			return weapon is PlayerWeaponRef;
		}

		public override void Refresh()
		{
			base.Refresh();
			UpdateButtons();
		}

		protected override void OnActivate()
		{
			base.OnActivate();
			// The subscription is released in OnDeactivate through UnsubscribeFromAll.
			GameMessenger.Get<MessageLeaderboardsUpdated>().Subscribe(this);

			string itemId = storeItem.Get_item_id();
			EntityRef weapon = Env.play.reference.Get<EntityRef>(itemId);
			_weapon = weapon as PlayerWeaponRef;
			// When the bundle is not up to date, the rotator is cleared and UpdateButtons later
			// hides every control.
			if (_bundleStatus == AssetBundlePack.Status.UpToDate)
			{
				ModelRotator.Init(_weapon.prefab_store);
			}
			else
			{
				ModelRotator.Clear();
			}
			bool isItemOwned = Env.play.rules.gameState.Inventory.HasWeapon(_weapon.id);
			Reference refer = Env.play.reference;
			List<WeaponUpgradeRef> upgradesRef = InventoryUtils.GetUpgradesRef<WeaponUpgradeRef>(refer, Env.play.rules.gameState.Inventory.GetWeaponUpgrades(), itemId);
			// An owned weapon uses the player's own descriptor. An unowned one is built from its
			// item id and the inventory's upgrade refs for that id.
			PlayerWeaponDescriptor descriptor = isItemOwned ? GetDescriptor() : new PlayerWeaponDescriptor(itemId, upgradesRef);
			// Exactly four plates are required. The three weapon-type cases each fill all four
			// slots; any other type leaves the plates as they were.
			Assertion.Check(Parameters.Count == 4);
			switch (_weapon.type)
			{
				case WeaponType.Assault:
				case WeaponType.Sniper:
					Parameters[0].Init(descriptor, WeaponParameter.id(WeaponParameter.Type.damage));
					Parameters[1].Init(descriptor, WeaponParameter.id(WeaponParameter.Type.fire_rate));
					Parameters[2].Init(descriptor, WeaponParameter.id(WeaponParameter.Type.clip_size));
					Parameters[3].Init(descriptor, WeaponParameter.id(WeaponParameter.Type.reload_time));
					break;
				case WeaponType.Heavy:
					Parameters[0].Init(descriptor, WeaponParameter.id(WeaponParameter.Type.damage));
					Parameters[1].Init(descriptor, WeaponParameter.id(WeaponParameter.Type.fire_rate));
					Parameters[2].Init(descriptor, WeaponParameter.id(WeaponParameter.Type.clip_size));
					Parameters[3].Init(descriptor, WeaponParameter.id(WeaponParameter.Type.overheat_time));
					break;
				case WeaponType.Energy:
					Parameters[0].Init(descriptor, WeaponParameter.id(WeaponParameter.Type.damage_per_charge));
					Parameters[1].Init(descriptor, WeaponParameter.id(WeaponParameter.Type.charges_per_second));
					Parameters[2].Init(descriptor, WeaponParameter.id(WeaponParameter.Type.clip_size));
					Parameters[3].Init(descriptor, WeaponParameter.id(WeaponParameter.Type.max_charges));
					break;
			}

			ModelRotator.gameObject.SetActive(true);
			ItemName.nonLocalizedText = Env.play.GetLocalizedName(storeItem);
            UpdatePower();
			UpdateTier();
			UpdateButtons();
		}

		protected override void OnDeactivate()
		{
			base.OnDeactivate();
			GameMessenger.UnsubscribeFromAll(this);
			ModelRotator.Clear();
			_weapon = null;
		}

		protected override Transform GetBuyButtonPosition()
		{
			// The top position is returned while no buy button exists yet, and the bottom position
			// after that.
			return _buyButtons.Count == 0 ? TopButtonPosition : BottomButtonPosition;
		}

		protected override void OnBuy(CountableItem.Type currency, int price)
		{
			// Buy runs only as TryToBuy's callback, with the currency, price and conversion flag
			// it passes on.
			Env.play.TryToBuy(storeItem, currency, price, true, Buy);
		}

		protected void Buy(StoreItemRef storeItem, CountableItem.Type currency, int price, bool withConversion)
		{
			// Order: purchase, equip if the rules allow, refresh the page, then play the buy sound
			// and send the bought message with the store item id and currency id.
			Env.play.BuyWeapon(storeItem, currency, price, withConversion);
			//Trying to equip the weapon right after buy
			EquipIfPossible();
			Refresh();
			OnRefreshInvoked();
			UIButtonSound.PlaySound(UIButtonSound.ButtonSound.Buy);
			GameMessenger.Get<MessageItemBought>().Send(storeItem.id, CountableItem.id(currency));
		}

        private void UpdatePower()
        {
            if (_weapon != null)
            {
                int power = Env.play.GetShownPower(_weapon);
                PowerLabel.color = Env.play.IsWeaponUpgraded(_weapon.id) ? UpgradedPowerColor : PowerColor;
                PowerLabelLocalization.nonLocalizedText = power.ToString();
                // Max power is the base power plus the power from every possible upgrade.
                int maxPower = _weapon.power + Env.play.GetMaxUpgradesPower(_weapon.id);
                MaxPowerLabelLocalization.nonLocalizedText = maxPower.ToString();
            }
        }
        private void UpdateTier()
        {
            // A tier of 0 hides the plate, but the label text is still set.
            float tier = _weapon != null ? Env.play.GetTier(_weapon.id) : 0f;
            TierPlate.SetActive(tier > 0);
            TierLabel.nonLocalizedText = Strings.GetStringFormat("LID_TIER", tier);
        }

		private void UpdateButtons()
		{
			string itemId = storeItem.Get_item_id();
			InventoryData inventory = Env.play.rules.gameState.Inventory;
			bool isItemOwned = inventory.HasItem(itemId);
			// An item only counts as equipped when it is also owned.
			bool equipped = inventory.IsItemEquipped(itemId) && isItemOwned;
            // red button logic
			bool hasRedirect = false;
			
			if (storeItem.Get_redirect_enabled())
			{
				MysteryBoxRef mbox = Env.play.GetMysteryBoxWithContent(storeItem);
				PVPEventRef ev = Env.play.GetCurrentEventWithReward(storeItem);
				ItemPackRef pack = Env.play.GetItemPackWithContent(storeItem);
                // A redirect is offered only for unowned items found in a mystery box, a current
                // event or an item pack. The label picks mystery box first, then event, then pack,
                // the same order OnRedirect follows.
                hasRedirect = (ev != null || mbox != null || pack != null) && !isItemOwned;
				if (hasRedirect)
				{
					RedirectButtonLabel.nonLocalizedText = 
						mbox != null ? Strings.GetString("LID_GO_TO_MYSTERY") :
						(ev != null ? Strings.GetString("LID_GO_TO_EVENT") : Strings.GetString("LID_GO_TO_SPECIAL"));
                }
			}
			RedirectButton.SetActive(hasRedirect);

			// lock logic
			int unlockLevel = Env.play.GetUnlockLevel(storeItem);
			// A redirect takes priority over the level lock. Buy buttons appear only when the
			// rules allow adding the item and there is no redirect.
			bool isLocked = !isItemOwned && unlockLevel > _level && !hasRedirect;
			LockedPlate.SetActive(isLocked);
			if (isLocked)
			{
				LockedLabel.nonLocalizedText = Strings.GetStringFormat("LID_LOCK_LEVEL", unlockLevel);
				HideBuyButtons();
			}
			else if (Env.play.rules.CanBeAdded(itemId) && !hasRedirect)
			{
                GenerateBuyButtons();
			}
			else
			{
				HideBuyButtons();
			}

			// equip logic
			bool showEquip = isItemOwned && !equipped;
			EquipButton.SetActive(showEquip);
			EquippedPlate.SetActive(equipped);
            
			// upgrade logic
			bool showUpgrade = isItemOwned && !TutorialProps.HideWeaponUpgrade;
			SetUpgradeButtonVisible(showUpgrade);

			// The "or" label is shown only between two buy buttons.
			OrLabel.gameObject.SetActive(_buyButtons.Count == 2);
			// This runs after every visibility decision, so a bundle that is not up to date
			// overrides them all. Buy buttons stay visible but disabled.
			if (_bundleStatus != AssetBundlePack.Status.UpToDate)
			{
				HideAllControls();
			}
		}

		protected override void HideBuyButtons()
		{
			base.HideBuyButtons();
			OrLabel.gameObject.SetActive(false);
		}

		private void HideAllControls()
		{
			EquipButton.SetActive(false);
			EquippedPlate.SetActive(false);
			LockedPlate.SetActive(false);
			RedirectButton.SetActive(false);
			SetUpgradeButtonVisible(false);
			_buyButtons.ForEach(b => b.SetEnabled(false));
		}

		private void SetUpgradeButtonVisible(bool visible)
		{
			UpgradeButton.SetActive(visible);
		}

		private PlayerWeaponDescriptor GetDescriptor()
		{
			return Env.player.GetWeapon(storeItem.Get_item_id());
		}

		public void OnEquip()
		{
			Equip();
			Refresh();
			OnRefreshInvoked();
		}
		
		private void EquipIfPossible()
		{
			if (Env.play.rules.CanItemBeEquipped(storeItem.Get_item_id()))
				Equip();
		}
		
		private void Equip()
		{
			Env.play.EquipItem(_weapon.id);
		}

		public void OnUpgrade()
		{
			if (_weapon != null)
			{
				PlayerWeaponDescriptor descriptor = GetDescriptor();
				// The upgrades screen is initialised with the player's descriptor for this weapon.
				Utils.FindObjectOfType<ScreensManager>().SwitchTo<UpgradesScreen>(
					s => (s as UpgradesScreen).Init(descriptor));
			}
			else
			{
				Assertion.Fail("Can't upgrade item {0}!", storeItem);
			}
		}

		public void OnRedirect()
		{
			// The checks follow the redirect label's order. The first match switches screens and
			// returns; if none matches, nothing happens.
			MysteryBoxRef mbox = Env.play.GetMysteryBoxWithContent(storeItem);
			if (mbox != null)
			{
				ScreensManager.Instance.SwitchTo<StoreScreen>(s =>
				{
					(s as StoreScreen).Init(mbox.Get_category_id(), false);
					(s as StoreScreen).Select(mbox.Get_item_id());
				});
				return;
			}
			PVPEventRef ev = Env.play.GetCurrentEventWithReward(storeItem);
			if (ev != null)
			{
				ScreensManager.Instance.SwitchTo<PVPLandingScreen>();
				return;
			}
			ItemPackRef pack = Env.play.GetItemPackWithContent(storeItem);
            if (pack != null)
			{
				ScreensManager.Instance.SwitchTo<StoreScreen>(s =>
				{
					(s as StoreScreen).Init(pack.Get_category_id(), false);
					(s as StoreScreen).Select(pack.Get_item_id());
				});
				return;
			}
        }

		public void OnLeaderboardsUpdated()
		{
			// A leaderboard update can change ownership, level or redirect state, so the buttons
			// are rebuilt.
			Refresh();
		}
	}
}

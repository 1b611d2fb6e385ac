/*
 * Runs the mystery box store page. It shows the box's contents as a horizontal carousel of plates,
 * and each LateUpdate scales and fades every plate by its distance from the screen centre. A
 * purchase goes through TryToBuy and BuyAndOpenMysteryBox, which hands the rewards to OnItemGiven;
 * that starts SpinCoroutine. The spin speeds up, waits for Stop, brings each reward to the centre
 * in turn and waits for Claim before running that reward's action. Init rebuilds the plates,
 * labels and buy buttons and eases the first plate to the centre; it runs on activation and again
 * after a spin. Reward actions that have not been run yet stay in a shared list, so deactivation
 * can still grant them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenmetor.ContractKiller3.Model;
using Zenmetor.Localization;
using Zenmetor.SoundManager;
using Zenmetor.UIAnimation;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class StoreScreenContentMysteryBox : StoreScreenContent
	{
		/// <summary>
		/// Speeds are scroll units per second, because every move is Time.deltaTime * speed. At
		/// 10000 units/s² of acceleration, reaching 3700 takes about 0.37 s.
		/// </summary>
		private const float MAX_SPEED = 3700;
		private const float ACCELERATION = 10000;
		private const float DEACCELERATION = 3000;
		private const float DELAY_AFTER_MAX_SPEED = 0.1f;
		private const float DELAY_AFTER_STOP = 0.1f;
		/// <summary>
		/// Speed is clamped to MAX_SPEED during the spin-up, and this value is the same 3700. So
		/// the slowdown loop in SpinCoroutine ends on its first check.
		/// </summary>
		private const float MAX_SPEED_AFTER_STOP = 3700;
		private const float FOCUS_DAMPING = 3;
		/// <summary>
		/// This value serves both as the timeout in FocusOn and as the pause after each reward is
		/// shown.
		/// </summary>
		private const float FOCUS_MAX_TIME = 1.5f;
		
		public GameObject DragCollider;
		public GameObject Blocker;
		public UISprite FadeSprite;
		public UIScrollView ScrollView;
		public UIWrapContent Grid;
		public LabelLocalization ItemName;
		public LabelLocalization ItemDescription;
		public GameObject CongratulationLabel;
		public GameObject ClaimButton;
		public GameObject StopButton;
		public StoreBuyButton BuyButtonNormal;
		public StoreBuyButton BuyButtonAlternative;
		public LabelLocalization BuyButtonAlternativeLabel;
		public float AlphaFrom;
		public float ScaleFrom = 0.8f;
		public float ScaleTo = 1.2f;
		public float AlphaTo = 1f;
		public float WidthFactor = 1f;
		public float LabelAlphaFactor = 5f;
		public Interpolators.EasingType ScaleEasing = Interpolators.EasingType.BackIn;

		private MysteryBoxRef _item;
		private MysteryBoxRef _alternativeItem;
		private bool _itemLabelsVisible = true;
		private float _itemLabelsAlpha;
		private bool _onlyCenteredItemVisible;
		private bool _stopped;
		private bool _claimed;
		private Camera _camera;
		private float _appearAnimationTime;
		private List<MysteryBoxContentItemPlate> _plates = new List<MysteryBoxContentItemPlate>();
		/// <summary>
		/// Holds reward actions from the last purchase whose Claim has not been pressed.
		/// OnDeactivate invokes whatever is left, so leaving the screen mid-spin still grants the
		/// rewards.
		/// </summary>
		private List<Action> _pendingGiveRewardActions = new List<Action>();

		public override bool IsForStoreItem(StoreItemRef storeItem)
		{
			return storeItem is MysteryBoxRef;
		}
		
		public void OnClaim()
		{
			_claimed = true;
			ToggleClaimButton(false);
		}
		
		public void OnStop()
		{
			_stopped = true;
			ToggleStopButton(false);
		}

		protected override void OnActivate()
		{
			base.OnActivate();

			CustomAndroidUtils.isMysteryBoxActive = true;
			_camera = UICamera.list[0].cachedCamera;
			_item = storeItem as MysteryBoxRef;
			// The alternative is another box ref with the same item id and the same content ids in
			// the same order. It drives the second buy button.
			_alternativeItem = Env.play.reference.GetAll<MysteryBoxRef>().Find(m => m.Get_item_id() == _item.Get_item_id() && m != _item
				&& m.items.Select(i => i.storeItemId).SequenceEqual(_item.items.Select(i => i.storeItemId)));
			Init();
		}

		protected override void OnDeactivate()
		{
			base.OnDeactivate();

			CustomAndroidUtils.isMysteryBoxActive = false;
			// Grants any reward the player left before claiming, then empties the list so nothing
			// is granted twice.
			_pendingGiveRewardActions.ForEach(a => a());
			_pendingGiveRewardActions.Clear();
			RemoveAllItems();
		}

		protected void OnBuy(MysteryBoxRef mysteryBox, CountableItem.Type currency, int price)
		{
			// Once the purchase is confirmed, the buy buttons are hidden. BuyAndOpenMysteryBox
			// then reports the rewards through OnItemGiven, which starts the spin.
			Env.play.TryToBuy(mysteryBox, currency, price, true, (i, c, p, b) =>
			                  {
				HideBuyButtons();
				Env.play.BuyAndOpenMysteryBox(i, c, p, b, OnItemGiven);
			});
		}

		private IEnumerator SpinCoroutine(List<KeyValuePair<string, Action>> rewardsAndActions)
		{
			// Every action is registered up front, and each one is removed just before it runs.
			// Whatever remains at deactivation is therefore exactly the set of unclaimed rewards.
			_pendingGiveRewardActions.AddRange(rewardsAndActions.Select(r => r.Value));
			foreach (MysteryBoxContentItemPlate plate in _plates)
				plate.SetRotationState(true);

			ToggleDragEnabled(false);
			ToggleBlocker(true);
			ToggleLabelsVisible(false);
			WaitForEndOfFrame nextFrame = new WaitForEndOfFrame();
			HideBuyButtons();
			
			// Phase one speeds up by ACCELERATION per second. The delay only counts down once
			// speed is clamped to MAX_SPEED, so top speed is held for 0.1 s.
			float speed = 0;
			float delayAfterMaxSpeed = DELAY_AFTER_MAX_SPEED;
			while (delayAfterMaxSpeed > 0)
			{
				ScrollView.MoveRelative(new Vector3(Time.deltaTime * speed, 0, 0));
				if (speed < MAX_SPEED)
				{
					speed += Time.deltaTime * ACCELERATION;
				}
				else
				{					
					speed = MAX_SPEED;
					delayAfterMaxSpeed -= Time.deltaTime;
				}
				yield return nextFrame;
			}
			
			// Phase two keeps spinning at constant speed until the player presses Stop, then runs
			// for DELAY_AFTER_STOP more.
			_stopped = false;
			ToggleStopButton(true);
			float delayAfterStop = DELAY_AFTER_STOP;
			while (delayAfterStop > 0)
			{
				ScrollView.MoveRelative(new Vector3(Time.deltaTime * speed, 0, 0));
				if (_stopped)
				{
					delayAfterStop -= Time.deltaTime;
				}
				yield return nextFrame;
			}
			
			while (speed > MAX_SPEED_AFTER_STOP)
			{
				ScrollView.MoveRelative(new Vector3(Time.deltaTime * speed, 0, 0));
				speed -= Time.deltaTime * DEACCELERATION;
				yield return nextFrame;
			}
			
			bool first = true;
			foreach (KeyValuePair<string, Action> rewardAndAction in rewardsAndActions)
			{
				ToggleOnlyCenteredItemVIsible(false);
				CongratulationLabel.gameObject.SetActive(false);
				string storeItemId = rewardAndAction.Key;
				Action giveRewardAction = rewardAndAction.Value;

				LoggerSingleton<GlobalLogger>.Info("Focus on mystery box drop: " + storeItemId);
				// The first reward carries the spin's current speed into the focus. Each later
				// reward starts fresh at 6000.
				if (first)
				{
					yield return StartCoroutine(FocusOn(storeItemId, speed, true, FOCUS_DAMPING));
				}
				else
				{
					yield return StartCoroutine(FocusOn(storeItemId, 6000, true, 100000));
				}
				first = false;
				
				ItemName.gameObject.SetActive(false);
				ItemDescription.gameObject.SetActive(false);
				CongratulationLabel.gameObject.SetActive(true);
				ToggleLabelsVisible(true);
				ToggleOnlyCenteredItemVIsible(true);
				
				using (ISoundEffect effect = Zenmetor.SoundManager.SoundManager.Instance.GetEffect("mystery_box_ending"))
				{
					effect.Play();
				}
				foreach (MysteryBoxContentItemPlate plate in _plates)
					plate.SetRotationState(false);
				// The result is held for FOCUS_MAX_TIME of real time before the Claim button
				// appears.
				float t = RealTime.time;
				while (RealTime.time - t < FOCUS_MAX_TIME)
				{
					yield return nextFrame;
				}
				
				_claimed = false;
				ToggleClaimButton(true);
				while (!_claimed)
				{
					yield return nextFrame;
				}
				
				// The action is removed before it is invoked, so OnDeactivate cannot run it a
				// second time.
				_pendingGiveRewardActions.Remove(giveRewardAction);
				giveRewardAction();
			}
			
			// Init restores the description labels and buy buttons, rebuilds the plates and
			// restarts the initial focus.
			Init();			
			ToggleDragEnabled(true);
			ToggleBlocker(false);
			yield return null;
		}
		
		/// <summary>
		/// Search phase: scroll at the given speed until a plate with this id lies in the left
		/// fifth of the viewport (x between 0 and 0.2, so dist is between 0.3 and 0.5). If no such
		/// plate appears, the scrolling continues. Approach phase: move that plate toward x = 0.5
		/// until it is within 1 unit of screen width or FOCUS_MAX_TIME has passed.
		/// </summary>
		private IEnumerator FocusOn(string storeItemId, float speed, bool smooth, float damping)
		{
			ToggleDragEnabled(false);
			MysteryBoxContentItemPlate focusedPlate = null;
			bool focused = false;
			float maxSpeed = 0, maxDist = 0;
			float timeoutTime = FOCUS_MAX_TIME;
			while (!focused)
			{
				if (focusedPlate == null)
				{
					foreach (MysteryBoxContentItemPlate plate in _plates)
					{
						if (plate.Item.id == storeItemId)
						{
							float x = GetViewPosXForPlate(plate);
							float dist = 0.5f - x;
							if (dist > 0.3f && dist < 0.5f)
							{
								focusedPlate = plate;
								maxSpeed = speed;
								maxDist = dist;
								break;
							}
						}
					}
					ScrollView.MoveRelative(new Vector3(Time.deltaTime * speed, 0, 0));
				}
				else
				{
					float dist = 0.5f - GetViewPosXForPlate(focusedPlate);
					float localDist = dist * Utils.GetWidth();
					timeoutTime -= Time.deltaTime;
					if (Mathf.Abs(localDist) <= 1 || timeoutTime < 0)
					{
						focused = true;
					}
					else
					{
						// Lerp clamps its t to 0..1, so full speed holds until half the starting
						// distance is left. Example: maxDist 0.4 and dist 0.1 give t = 0.5 and
						// half speed. After an overshoot the distance is negative, t is clamped to
						// 0 and speed becomes 0.
						float distFactor = dist / maxDist;
						speed = Mathf.Lerp(0, maxSpeed, distFactor * 2);
						// The smooth mode moves at the computed speed. The other mode covers a
						// fraction deltaTime * damping of the remaining distance; with damping 10
						// at 60 fps, that is about a sixth of it per frame.
						float delta = smooth ? 
							Time.deltaTime * speed * Mathf.Sign(localDist) : 
							Mathf.Lerp(0, localDist, Time.deltaTime * damping);
						ScrollView.MoveRelative(new Vector3(delta, 0, 0)); 
					}
				}
				yield return new WaitForEndOfFrame();
			}
			ToggleDragEnabled(true);
			yield return null;
		}

		protected override void Awake()
		{
			base.Awake();

			UIPanel panel = ScrollView.GetComponent<UIPanel>();
			Vector4 clipRegion = panel.baseClipRegion;
			// The panel's clip width is set to Utils.GetWidth(), the same width FocusOn uses to
			// turn viewport distance into units.
			clipRegion.z = Utils.GetWidth();
			panel.baseClipRegion = clipRegion;
		}

		private void LateUpdate()
		{
			// After Init resets _appearAnimationTime, plates fade in over 0.4 s and grow from 0.01
			// to full size over 0.2 s with a circOut curve.
			float alpha = Mathf.Lerp(0, 1, _appearAnimationTime / 0.4f);
			float itemScale = Interpolators.circOut(Mathf.Lerp(0.01f, 1, _appearAnimationTime / 0.2f), 0, 1, 1);
			_appearAnimationTime += Time.deltaTime;
			// Labels fade at 2 per second, so a full fade takes half a second.
			_itemLabelsAlpha = Mathf.MoveTowards(_itemLabelsAlpha, _itemLabelsVisible ? 1 : 0, Time.deltaTime * 2);

			// With width 20, t reaches 0 once a plate is 0.025 of the viewport off centre, so
			// every other plate drops to ScaleFrom and AlphaFrom. With WidthFactor 1, a plate at x
			// = 0.75 gets t = 0.5.
			float width = _onlyCenteredItemVisible ? 20 : WidthFactor;
			Interpolators.Interpolator easing = Interpolators.GetInterpolator(ScaleEasing);
			foreach (MysteryBoxContentItemPlate plate in _plates)
			{
				float viewPosX = GetViewPosXForPlate(plate);
				float t = 1 - Mathf.Clamp(2 * Mathf.Abs(viewPosX - 0.5f) * width, 0, 1);
				float factor = easing(t, 0, 1, 1);
				float scale = Mathf.Lerp(ScaleFrom, ScaleTo, factor) * itemScale;
				plate.cachedTransform.localScale = new Vector3(scale, scale, scale);
				float currentAlpha = Mathf.Lerp(AlphaFrom, AlphaTo, factor) * alpha;
				plate.Widget.alpha = currentAlpha;
				// With LabelAlphaFactor 5, a label is fully hidden once its plate is 0.1 of the
				// viewport away from the centre.
				plate.Label.alpha = _itemLabelsAlpha * (1 - Mathf.Clamp(2 * Mathf.Abs(viewPosX - 0.5f) * LabelAlphaFactor, 0, 1));
			}
		}

		private void Init()
		{
			ItemName.nonLocalizedText = Env.play.GetLocalizedName(_item);
			CongratulationLabel.gameObject.SetActive(false);
			ItemName.gameObject.SetActive(true);
			ItemDescription.gameObject.SetActive(true);
			// The box must have at least one content entry, because First() throws on an empty
			// list. The first entry's name goes into the description only when that item can be
			// granted; otherwise the generic text is used.
			StoreItemRef firstItem = Env.play.reference.Get<StoreItemRef>(_item.items.First().storeItemId);
			string nameId = Strings.GetString(firstItem.Get_lid());
			bool canBeGranted = Env.play.rules.CanBeGranted(firstItem.Get_item_id());
			ItemDescription.nonLocalizedText = canBeGranted ? Strings.GetStringFormat("LID_MYSTERY_BOX_DESCRIPTION", nameId) : Strings.GetString("LID_MYSTERY_BOX_GENERIC_DESCRIPTION");
			ToggleClaimButton(false);
			ToggleStopButton(false);
			ToggleBlocker(false);
			ToggleLabelsVisible(true);
			ToggleOnlyCenteredItemVIsible(false);
			SetupBuyButtons();
			PopulateItems();
			_appearAnimationTime = 0;
			StopAllCoroutines();
			// This also throws if PopulateItems created no plate, which happens when every content
			// entry was filtered out.
			StartCoroutine(FocusOn(_plates.First().Item.id, 2000, false, 10));
		}

		private void PopulateItems()
		{
			RemoveAllItems();
			
			// Fewer than 8 entries are repeated cyclically so the wrap content has enough plates
			// to loop. Examples: 3 entries give (8/3 + 1) * 3 = 9 plates, and 4 entries give 12.
			int count = _item.items.Count < 8 ? (8 / _item.items.Count + 1) * _item.items.Count : _item.items.Count;
			for (int i = 0; i < count; ++i)
			{
				int index = i % _item.items.Count;
				var itemRef = _item.items[index];
				StoreItemRef storeItem = Env.play.reference.Get<StoreItemRef>(itemRef.storeItemId);
				// Entries missing from reference data or not grantable are skipped, so there can
				// be fewer plates than count.
				if (storeItem != null && Env.play.rules.CanBeGranted(storeItem.Get_item_id()))
				{
					MysteryBoxContentItemPlate plate = MysteryBoxContentItemPlate.Create();
					Utils.PlaceUnderAndApplyLayer(plate.gameObject, Grid.transform);
					plate.Init(storeItem, index == 0);
					_plates.Add(plate);
				}
			}

			// Sorting and resetting the scroll position happen once, after all plates are parented
			// under the grid.
			Grid.SortBasedOnScrollMovement();
			ScrollView.ResetPosition();
		}
		
		private float GetViewPosXForPlate(MysteryBoxContentItemPlate plate)
		{
			// Viewport x runs from 0 at the left edge to 1 at the right edge, with 0.5 at the
			// centre.
			return _camera.WorldToViewportPoint(plate.cachedTransform.position).x;
		}

		private void RemoveAllItems()
		{
			_plates.ForEach(i => i.Remove());
			_plates.Clear();
		}

		private void OnItemGiven(List<KeyValuePair<string, Action>> rewardsAndActions)
		{
			// Stops the initial focus and any earlier spin so only one coroutine moves the scroll
			// view.
			StopAllCoroutines();
			StartCoroutine(SpinCoroutine(rewardsAndActions));
		}

		private void SetupBuyButtons()
		{
			BuyButtonNormal.gameObject.SetActive(true);
			BuyButtonNormal.InitRegular(_item, (c, p) =>
			{
				OnBuy(_item, c, p);
			});
			if (_alternativeItem != null)
			{
				BuyButtonAlternative.gameObject.SetActive(true);
				BuyButtonAlternative.InitRegular(_alternativeItem, (c, p) =>
				                     {
									OnBuy(_alternativeItem, c, p);
								});

				BuyButtonAlternativeLabel.nonLocalizedText = Strings.GetStringFormat("LID_SPIN_X", _alternativeItem.Get_amount());
			}
			else
			{
				BuyButtonAlternative.gameObject.SetActive(false);
			}
		}

		protected override void HideBuyButtons()
		{
			BuyButtonNormal.gameObject.SetActive(false);
			BuyButtonAlternative.gameObject.SetActive(false);
		}

		private void ToggleClaimButton(bool show)
		{
			ClaimButton.SetActive(show);
		}

		private void ToggleStopButton(bool show)
		{
			StopButton.SetActive(show);
		}

		private void ToggleDragEnabled(bool enabled)
		{
			DragCollider.SetActive(enabled);
		}

		private void ToggleBlocker(bool enabled)
		{
			// Returning early when the state is unchanged avoids restarting the fade. The fade
			// moves between 0 and 0.6 alpha over 0.3 s.
			if (Blocker.activeSelf == enabled)
				return;
			Blocker.gameObject.SetActive(enabled);
			NGUITools.AddMissingComponent<UIAnimationAlpha>(FadeSprite.gameObject).Setup(
				enabled ? 0 : 0.6f, enabled ? 0.6f : 0, 0, 0.3f, Interpolators.EasingType.Linear).ForcePlay();
		}

		private void ToggleLabelsVisible(bool visible)
		{
			_itemLabelsVisible = visible;
		}

		private void ToggleOnlyCenteredItemVIsible(bool toggle)
		{
			_onlyCenteredItemVisible = toggle;
		}
	}
}

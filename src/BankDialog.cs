  /*
   * Shows the bank dialog: a grid of hard-currency packs with a dot indicator for scrolling, plus
   * animated soft and hard currency counters. Create builds the dialog and fills the grid. Start
   * then subscribes to currency, purchase and connection-change events, and OnDestroy removes
   * them. A purchase refills the grid, and a currency change re-animates the matching counter.
   */
  using System;
using System.Collections.Generic;
using System.Linq;
using Analytics;
using Zenmetor.Api.Iap;
using Zenmetor.ContractKiller3.Modal;
using Zenmetor.ContractKiller3.Model;
using Zenmetor.Localization;
using Zenmetor.Platform;
using Zenmetor.UIAnimation;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class BankDialog : ModalDialogContent,
		MessageCountableAmountChanged.ISubscriber,
		MessageIAPPurchaised.ISubscriber
	{
		private const string RESOURCE_PATH = "GUI/Common/Prefabs/BankDialog";

		public LabelLocalization SoftCurrencyLabel;
		public LabelLocalization HardCurrencyLabel;

		public UIWidget Background;
		public UIGrid Grid;
		public UIScrollView ScrollView;
		public NGUIControlsLibrary.ProgressDotsControl DotsControl;
		public int DotsAmount;

		public GameObject WatchVideoButton;
		public GameObject GetMoreButton;

		/// <summary>
		/// Whether each button is offered at all; UpdateButtonsActivity only toggles the colliders
		/// of buttons whose flag is true.
		/// </summary>
		private bool _watchVideoEnabled = true;
		private bool _getMoreEnabled = true;

		private BoxCollider _watchVideoCollider;
		private BoxCollider _getMoreCollider;


		public override bool IsScaleAnimationEnabled()
		{
			return false;
		}

		public static BankDialog Create()
		{
			Env.kontagent.IAPS__ADD_CURRENCY_BTN_CLICKED(new Analytics.IAPContext());
			BankDialog dialog = ModalDialog.CreateFrom(RESOURCE_PATH) as BankDialog;
			dialog.Init();
			dialog.Fill();
			return dialog;
		}

		public override void Init()
		{
			base.Init();
			Env.kontagent.NAV__NAVIGATION("bank");
			DotsControl.Create(DotsAmount);
		}

		/// <summary>
		/// The amount argument is unused; each counter re-reads its value from the game rules.
		/// </summary>
		public void OnCountableAmountChanged(string id, int amount)
		{
			if (id == CountableItem.id(CountableItem.Type.sc))
			{
				UpdateSC();
			}
			else if (id == CountableItem.id(CountableItem.Type.hc))
			{
				UpdateHC();
			}
		}

		public void OnIAPPurchaised()
		{
			Fill();
		}

		public void OnClosePressed()
		{
			Env.kontagent.NAV__NAVIGATION(Calculator.GetOriginNavigation());
			Env.playhaven.BankClose();
			Destroy();
		}

		public void OnWhatchVideoTapped()
		{
			CheckConnectionAndInvoke(Env.videoAds.Open);
		}

		public void OnGetMoreTapped()
		{
			Env.isOfferWallClosed = true;
			AAds_Wrapper.Instance.LaunchFreeCredits();
		}

		public void OnScrollValueChange()
		{
			// The horizontal scrollbar value drives the dot indicator.
			DotsControl.UpdateForProgress(ScrollView.horizontalScrollBar.value);
		}

		private void OnConnectionStatusChanged(Networking.InternetConnectionStatus unused)
		{
			UpdateButtonsActivity();
		}

		private void Start()
		{
			UpdateSC();
			UpdateHC();
			GameMessenger.Get<MessageCountableAmountChanged>().Subscribe(this);
			GameMessenger.Get<MessageIAPPurchaised>().Subscribe(this);
			// The watch-video button is always hidden here, while get-more is shown with its
			// collider on until a connection change updates it.
			_watchVideoEnabled = false;
			_getMoreEnabled = true;

			WatchVideoButton.SetActive(_watchVideoEnabled);
			GetMoreButton.SetActive(_getMoreEnabled);
			_watchVideoCollider = WatchVideoButton.GetComponent<BoxCollider>();
			_getMoreCollider = GetMoreButton.GetComponent<BoxCollider>();
			// Removed again in OnDestroy, so the static event drops its reference to this dialog.
			Networking.onConnectionStatusChanged += OnConnectionStatusChanged;
			_getMoreCollider.enabled = true;
            Env.playhaven.BankLaunch();
		}

		private void Update()
		{
			// A global flag set elsewhere asks the dialog to close; clearing it afterwards handles
			// each request once.
			if (Env.isBankOpen)
			{
				OnClosePressed();
                Env.isBankOpen = false;
			}
		}

		private void OnDestroy()
		{
			GameMessenger.UnsubscribeFromAll(this);
			Networking.onConnectionStatusChanged -= OnConnectionStatusChanged;
		}

		private void Fill()
		{
			// Packs are sorted by item order. A plate is built only for a pack that has a
			// store-validated product, is not hidden for donators or in the store, and whose item
			// is hard currency.
			List<IAPRef> iaps = Env.play.reference.GetAll<IAPRef>().ToList();
			iaps.Sort(Env.play.CompareIAPsByItemOrder);

			List<IAP.Product> validated = IAP.validatedProducts;
			Assertion.Check(validated != null);

			// Any past purchase makes the player a donator.
			bool donator = Env.play.rules.gameState.PlayerData.IAPsPurchased > 0;

			// Old plates are removed first, so refilling after a purchase does not duplicate them.
			UnityExtensions.DestroyChilds(Grid.transform);
			foreach (IAPRef iap in iaps)
			{
				string productId = iap.Get_product_id();
				IAP.Product product = validated.Find(p => productId == p.productIdentifier);
				if (product == null)
				{
					continue;
				}

				if (donator && iap.Get_hidden_if_donator())
				{
					continue;
				}

				StoreItemRef item = Env.play.reference.Get<StoreItemRef>(iap.Get_store_item_id());
				if (item.Get_hidden())
				{
					continue;
				}

				if (item.Get_item_id() != CountableItem.id(CountableItem.Type.hc))
				{
					continue;
				}

				GameObject plateObj = Utils.LoadAndInstantiate("GUI/Common/Prefabs/BankPlate");
				Utils.PlaceUnderAndApplyLayer(plateObj, Grid.transform);
				BankPlate plate = plateObj.GetComponent<BankPlate>();
				plate.Init(product, iap);
				plate.GetComponent<UIDragScrollView>().scrollView = ScrollView;
			}
			// The grid is repositioned before the scroll view resets, so the view measures the new
			// layout.
			Grid.Reposition();
			ScrollView.ResetPosition();
		}

		private void UpdateButtonsActivity()
		{
			bool online = Env.Online;
			if (_watchVideoEnabled)
			{
				// Needs both a connection and an available video; the collider is written only
				// when its state changes.
				bool newEnabled = online && Env.videoAds.IsVideosAvailable();
				if (newEnabled != _watchVideoCollider.enabled)
				{
					_watchVideoCollider.enabled = newEnabled;
				}
			}

			if (_getMoreEnabled && (online != _getMoreCollider.enabled))
			{
				_getMoreCollider.enabled = online;
			}
		}

		private void CheckConnectionAndInvoke(System.Action action)
		{
			if (Env.Online)
			{
				LangUtils.InvokeEvent(action);
			}
			else
			{
				// Offline, the action is skipped and a warning asks the player to check the
				// connection.
				StandardDialog.CreateOK(Strings.GetString("LID_WARNING"), Strings.GetString("LID_CHECK_YOUR_CONNECTION"));
			}
		}

		private void UpdateSC()
		{
			// Counters stay unchanged until game services have started; n0 formats with the
			// current culture's group separators, e.g. 12345 as 12,345.
			if (Env.flags.Has(EnvFlags.GameServicesStarted))
			{
				UIAnimationPresets.SetCountAndAnimate(SoftCurrencyLabel, Env.play.rules.SoftCurrency, f => f.ToString("n0"));
			}
		}

		private void UpdateHC()
		{
			if (Env.flags.Has(EnvFlags.GameServicesStarted))
			{
				UIAnimationPresets.SetCountAndAnimate(HardCurrencyLabel, Env.play.rules.HardCurrency, f => f.ToString("n0"));
			}
		}
	}
}

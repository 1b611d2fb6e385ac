/*
 * Starts a session from the Resources folder beside the executable. It parses data.json into the
 * reference tables, loads the string table, then takes the player state from stateFile when one is
 * given, or from the "new_player" entry of data.json otherwise. It then clears message
 * subscriptions, assigns new instances to the Env services and resets static UI and tutorial
 * flags. GameServicesStarted is set on Env.flags as the final step.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Analytics;
using Zenmetor.Api.Iap;
using Zenmetor.ContractKiller3.Game.Server;
using Zenmetor.ContractKiller3.Model;
using Zenmetor.Localization;
using Zenmetor.Plugins.AStoreReview;

namespace Zenmetor.ContractKiller3
{
	public static class GameStart
	{
		public static void Run(string stateFile = null)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			JsonElement data = JsonDocument.Parse(File.ReadAllText(Path.Combine(dir, "data.json"))).RootElement;
			Strings.Load(File.ReadAllText(Path.Combine(dir, "strings.json")));
			Reference reference = new Reference(data);
			GameState state = stateFile != null
				? JsonSerializer.Deserialize<GameState>(File.ReadAllText(stateFile), Reference.Json)
				: data.GetProperty("new_player").Deserialize<GameState>(Reference.Json);

			// Clearing first drops subscribers from any earlier run, so they stop receiving
			// messages from the new services.
			GameMessenger.Clear();
			Env.play = new GamePlay(reference, state);
			Env.kontagent = new Kontagent();
			Env.playhaven = new PlayHavenManager();
			Env.videoAds = new VideoAdsManager();
			Env.iaps = new IapManager();
			// A saved Now pins UtcNow to that time; a null Now leaves the real clock in use.
			Env.serverTime = new ServerTime { Fixed = state.Now };
			Env.staticData = state.StaticData;
			// rate_me_after reads as 0 through RefUtils.GetFloat when the config lacks it, and is
			// truncated to int.
			Env.rateMe = new RateMe((int)RefUtils.GetFloat(reference, "rate_me_after"));
			Env.offers = new OffersManager();
			Env.notifications = new NotificationsManager();
			Env.events = new EventsManager();
			Env.player = new PlayerProfile();
			Env.flags = new EnvFlagSet();
			Env.isOfferWallClosed = Env.isBankOpen = Env.isSidePanel = false;
			PVECampaignScreen.LastTimeSidePanelWasShown = false;
			TutorialProps.InProgress = TutorialProps.HideWeaponUpgrade = false;
			IAP.PaysPurchases = false;
			IAP.RequestProductData(reference.GetAll<IAPRef>().Select(i => i.product_id).ToArray());
			Views.RegisterAll();
			Env.flags.Set(EnvFlags.GameServicesStarted);
		}
	}
}

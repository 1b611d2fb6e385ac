/*
 * Static holders for the game's shared services and session flags, assigned elsewhere and read
 * anywhere, plus a small bit-flag set. Online reports Unity's reachability setting only.
 */
using System;
using Analytics;
using Zenmetor.Api.Iap;
using Zenmetor.Plugins.AStoreReview;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public static class Env
	{
		public static Kontagent kontagent;
		public static PlayHavenManager playhaven;
		public static VideoAdsManager videoAds;
		public static GamePlay play;
		public static IapManager iaps;
		public static ServerTime serverTime;
		public static StaticData staticData;
		public static RateMe rateMe;
		public static OffersManager offers;
		public static NotificationsManager notifications;
		public static EventsManager events;
		public static PlayerProfile player;
		public static EnvFlagSet flags;
		public static bool isOfferWallClosed;
		public static bool isBankOpen;
		public static bool isSidePanel;

		public static bool Online
		{
			get { return Application.internetReachability != NetworkReachability.NotReachable; }
		}
	}

	[Flags]
	public enum EnvFlags
	{
		GameServicesStarted = 1
	}

	public class EnvFlagSet
	{
		private EnvFlags _flags;

		/// <summary>
		/// Has is true only when every bit of the argument is set. Set only adds bits, and nothing
		/// here clears them.
		/// </summary>
		public bool Has(EnvFlags flag)
		{
			return (_flags & flag) == flag;
		}

		public void Set(EnvFlags flag)
		{
			_flags |= flag;
		}
	}
}

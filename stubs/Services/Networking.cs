// Stands in for the connection status service.
using System;
using UnityEngine;

namespace Zenmetor.Platform
{
	public static class Networking
	{
		public enum InternetConnectionStatus
		{
			NotReachable,
			ReachableViaWiFi
		}

		public static event Action<InternetConnectionStatus> onConnectionStatusChanged;

		public static void SetOnline(bool online)
		{
			Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			InternetConnectionStatus status = online ? InternetConnectionStatus.ReachableViaWiFi : InternetConnectionStatus.NotReachable;
			Console.WriteLine("connection: " + status);
			if (onConnectionStatusChanged != null)
			{
				onConnectionStatusChanged(status);
			}
		}
	}
}

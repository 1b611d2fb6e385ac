// Stands in for the ad services: PlayHaven, video ads, the AAds offer wall.
using System;

namespace Zenmetor.ContractKiller3
{
	public class PlayHavenManager
	{
		public void BankLaunch()
		{
			Console.WriteLine("playhaven: bank launch");
		}

		public void BankClose()
		{
			Console.WriteLine("playhaven: bank close");
		}
	}

	public class VideoAdsManager
	{
		public void Open()
		{
			Console.WriteLine("video ad opened");
		}

		public bool IsVideosAvailable()
		{
			return false;
		}
	}
}

public class AAds_Wrapper
{
	public static AAds_Wrapper Instance { get; } = new AAds_Wrapper();

	public void LaunchFreeCredits()
	{
		Console.WriteLine("offer wall opened");
	}
}

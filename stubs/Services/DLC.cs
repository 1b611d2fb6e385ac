// Stands in for the asset-bundle download service.
using System;
using System.Collections.Generic;

namespace DLC
{
	public class AssetBundlePack
	{
		public enum Status
		{
			NotDownloaded,
			Downloading,
			UpToDate
		}

		private static Dictionary<string, Status> _statuses = new Dictionary<string, Status>();

		public static Status GetStatus(string bundleId)
		{
			Status s;
			Status status = _statuses.TryGetValue(bundleId, out s) ? s : Status.UpToDate;
			Console.WriteLine("asset bundle " + bundleId + ": " + status);
			return status;
		}

		public static void SetStatus(string bundleId, Status status)
		{
			_statuses[bundleId] = status;
		}
	}
}

/*
 * Info logs "[Info] " plus the message through Debug.Log, whatever T is; GlobalLogger has no
 * members.
 */
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
	public class LoggerSingleton<T>
	{
		public static void Info(string message)
		{
			Debug.Log("[Info] " + message);
		}
	}

	public class GlobalLogger
	{
	}
}

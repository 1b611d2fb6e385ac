/*
 * Invokes a delegate only when it is not null; because the delegate arrives as a parameter, the
 * check and the call see the same value.
 */
using System;

namespace Zenmetor.ContractKiller3
{
	public static class LangUtils
	{
		public static void InvokeEvent(Action action)
		{
			if (action != null)
			{
				action();
			}
		}

		public static void InvokeEvent<T>(Action<T> action, T arg)
		{
			if (action != null)
			{
				action(arg);
			}
		}
	}
}

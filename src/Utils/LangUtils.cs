using System;

namespace Zenmetor.ContractKiller3
{
	public static class LangUtils
	{
		public static void InvokeEvent(Action action)
		{
			action?.Invoke();
		}

		public static void InvokeEvent<T>(Action<T> action, T arg)
		{
			action?.Invoke(arg);
		}
	}
}

/*
 * Check throws InvalidOperationException when the condition is false, with the given message or
 * "Assertion failed". Fail always throws, building its message with string.Format.
 */
using System;

namespace Zenmetor.ContractKiller3
{
	public static class Assertion
	{
		public static void Check(bool condition)
		{
			Check(condition, "Assertion failed");
		}

		public static void Check(bool condition, string message)
		{
			if (!condition)
			{
				throw new InvalidOperationException(message);
			}
		}

		public static void Fail(string format, params object[] args)
		{
			throw new InvalidOperationException(string.Format(format, args));
		}
	}
}

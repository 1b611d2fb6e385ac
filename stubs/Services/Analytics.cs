// Stands in for the Kontagent analytics service (Env.kontagent).
using System;

namespace Analytics
{
	public class IAPContext
	{
	}

	public class Kontagent
	{
		public void IAPS__ADD_CURRENCY_BTN_CLICKED(IAPContext context)
		{
			Report("IAPS__ADD_CURRENCY_BTN_CLICKED");
		}

		public void NAV__NAVIGATION(string screenName)
		{
			Report("NAV__NAVIGATION " + screenName);
		}

		private void Report(string e)
		{
			Console.WriteLine("analytics: " + e);
		}
	}
}

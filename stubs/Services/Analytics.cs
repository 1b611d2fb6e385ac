// Stands in for the Kontagent analytics service (Env.kontagent).
using System;
using System.Collections.Generic;

namespace Analytics
{
	public class IAPContext
	{
	}

	public class Kontagent
	{
		public List<string> Events = new List<string>();

		public void IAPS__ADD_CURRENCY_BTN_CLICKED(IAPContext context) => Report("IAPS__ADD_CURRENCY_BTN_CLICKED");

		public void NAV__NAVIGATION(string screenName) => Report("NAV__NAVIGATION " + screenName);

		private void Report(string e)
		{
			Events.Add(e);
			Console.WriteLine("analytics: " + e);
		}
	}
}

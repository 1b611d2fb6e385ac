// Stands in for the store-review prompt plugin.
using System;

namespace Zenmetor.Plugins.AStoreReview
{
	public class RateMe
	{
		private readonly int _eventsBeforePrompt;
		private int _events;

		public bool Shown { get; private set; }

		public RateMe(int eventsBeforePrompt)
		{
			_eventsBeforePrompt = eventsBeforePrompt;
		}

		public void TryToShow()
		{
			if (Shown || ++_events < _eventsBeforePrompt)
				return;
			Shown = true;
			Console.WriteLine("store review prompt shown");
		}
	}
}

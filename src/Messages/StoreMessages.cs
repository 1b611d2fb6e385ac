/*
 * Store and purchase messages: a countable amount change with its id and amount, an IAP purchase,
 * a bought store item with a currency id, and a leaderboard update. Like the other messages, each
 * is obtained through GameMessenger.Get, and Send calls its subscribers synchronously before
 * returning.
 */
namespace Zenmetor.ContractKiller3
{
	public class MessageCountableAmountChanged : Message<MessageCountableAmountChanged.ISubscriber>
	{
		public new interface ISubscriber : Message.ISubscriber
		{
			void OnCountableAmountChanged(string id, int amount);
		}

		public void Send(string id, int amount)
		{
			Notify(s => s.OnCountableAmountChanged(id, amount));
		}
	}

	public class MessageIAPPurchaised : Message<MessageIAPPurchaised.ISubscriber>
	{
		public new interface ISubscriber : Message.ISubscriber
		{
			void OnIAPPurchaised();
		}

		public void Send()
		{
			Notify(s => s.OnIAPPurchaised());
		}
	}

	public class MessageItemBought : Message<MessageItemBought.ISubscriber>
	{
		public new interface ISubscriber : Message.ISubscriber
		{
			void OnItemBought(string storeItemId, string currencyId);
		}

		public void Send(string storeItemId, string currencyId)
		{
			Notify(s => s.OnItemBought(storeItemId, currencyId));
		}
	}

	public class MessageLeaderboardsUpdated : Message<MessageLeaderboardsUpdated.ISubscriber>
	{
		public new interface ISubscriber : Message.ISubscriber
		{
			void OnLeaderboardsUpdated();
		}

		public void Send()
		{
			Notify(s => s.OnLeaderboardsUpdated());
		}
	}
}

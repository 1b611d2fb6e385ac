/*
 * Keeps one message instance per message type, created on the first Get, so senders and
 * subscribers that ask for the same type share one subscriber list. UnsubscribeFromAll removes a
 * subscriber from every instance created so far, and Clear discards all instances together with
 * their subscribers.
 */
using System;
using System.Collections.Generic;

namespace Zenmetor.ContractKiller3
{
	public static class GameMessenger
	{
		private static readonly Dictionary<Type, Message> _messages = new Dictionary<Type, Message>();

		public static T Get<T>() where T : Message, new()
		{
			Message message;
			if (!_messages.TryGetValue(typeof(T), out message))
			{
				message = new T();
				_messages[typeof(T)] = message;
			}
			return (T)message;
		}

		public static void UnsubscribeFromAll(Message.ISubscriber subscriber)
		{
			foreach (Message message in _messages.Values)
			{
				message.Remove(subscriber);
			}
		}

		public static void Clear()
		{
			_messages.Clear();
		}
	}
}

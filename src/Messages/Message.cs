/*
 * The base of the publish/subscribe system. The non-generic Message lets GameMessenger remove a
 * subscriber without knowing its interface. Message<TSubscriber> keeps a list of subscribers
 * without duplicates.
 */
using System;
using System.Collections.Generic;

namespace Zenmetor.ContractKiller3
{
	public abstract class Message
	{
		public interface ISubscriber
		{
		}

		internal abstract void Remove(ISubscriber subscriber);
	}

	public abstract class Message<TSubscriber> : Message where TSubscriber : class, Message.ISubscriber
	{
		private readonly List<TSubscriber> _subscribers = new List<TSubscriber>();

		public void Subscribe(TSubscriber subscriber)
		{
			if (!_subscribers.Contains(subscriber))
			{
				_subscribers.Add(subscriber);
			}
		}

		public void Unsubscribe(TSubscriber subscriber)
		{
			_subscribers.Remove(subscriber);
		}

		internal override void Remove(ISubscriber subscriber)
		{
			// A subscriber of another interface becomes null after the cast, so this removal does
			// not affect subscribers of other types.
			_subscribers.Remove(subscriber as TSubscriber);
		}

		protected void Notify(Action<TSubscriber> call)
		{
			// Iterating a snapshot lets handlers subscribe or unsubscribe during a notification.
			// The Contains check skips anyone removed earlier in the same pass, and new
			// subscribers are first called on the next Send.
			foreach (TSubscriber subscriber in _subscribers.ToArray())
			{
				if (_subscribers.Contains(subscriber))
				{
					call(subscriber);
				}
			}
		}
	}
}

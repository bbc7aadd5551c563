using System;
using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.VelnoVia.Core
{
	/// <summary>
	/// Delivers messages published under a MessageKeys key to the handlers subscribed to a set of
	/// keys holding it. Handlers run on the publishing thread, in the order they subscribed.
	/// </summary>
	public sealed class EventAggregator
	{
		public static EventAggregator Instance { get; } = new EventAggregator();

		private readonly object _gate = new object();

		private readonly List<Subscription> _subscriptions = new List<Subscription>();

		private EventAggregator()
		{
		}

		/// <summary>
		/// Subscribes the handler to the messages published under any of the keys; disposing the
		/// result ends the subscription.
		/// </summary>
		public IDisposable Subscribe<T>(Action<T> handler, MessageKeys keys) where T : MessagePayload
		{
			if (handler == null)
				throw new ArgumentNullException(nameof(handler));

			var subscription = new Subscription<T>(this, handler, keys);
			lock (_gate)
			{
				_subscriptions.Add(subscription);
			}
			return subscription;
		}

		/// <summary>
		/// Ends every subscription of the handler.
		/// </summary>
		public void UnSubscribeFromDispatcher<T>(Action<T> handler) where T : MessagePayload
		{
			lock (_gate)
			{
				_subscriptions.RemoveAll(s => s.Handler.Equals(handler));
			}
		}

		/// <summary>
		/// Sends a message named after the key, with this aggregator as its sender, to every
		/// handler subscribed to the key.
		/// </summary>
		public void Publish(MessageKeys key)
		{
			var message = new MessagePayload(this, key.Name, null);
			Subscription[] receivers;
			lock (_gate)
			{
				receivers = _subscriptions.FindAll(s => s.Keys.Overlaps(key)).ToArray();
			}
			foreach (var receiver in receivers)
			{
				receiver.Deliver(message);
			}
		}

		private void Remove(Subscription subscription)
		{
			lock (_gate)
			{
				_subscriptions.Remove(subscription);
			}
		}

		private abstract class Subscription : IDisposable
		{
			private readonly EventAggregator _owner;

			protected Subscription(EventAggregator owner, Delegate handler, MessageKeys keys)
			{
				_owner = owner;
				Handler = handler;
				Keys = keys;
			}

			public Delegate Handler { get; }

			public MessageKeys Keys { get; }

			public abstract void Deliver(MessagePayload message);

			public void Dispose()
			{
				_owner.Remove(this);
			}
		}

		private sealed class Subscription<T> : Subscription where T : MessagePayload
		{
			private readonly Action<T> _handler;

			public Subscription(EventAggregator owner, Action<T> handler, MessageKeys keys)
				: base(owner, handler, keys)
			{
				_handler = handler;
			}

			public override void Deliver(MessagePayload message)
			{
				if (message is T typed)
					_handler(typed);
			}
		}
	}
}

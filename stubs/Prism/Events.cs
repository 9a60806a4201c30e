// Stand-in for Prism (Prism.Events): a simple event aggregator with strongly held subscribers.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    /// <summary>Hands out one shared instance of each event type.</summary>
    public interface IEventAggregator
    {
        /// <summary>Gets the single instance of <typeparamref name="TEventType"/>.</summary>
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>Thread-safe <see cref="IEventAggregator"/>.</summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        /// <inheritdoc/>
        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out EventBase found))
                {
                    found = new TEventType();
                    _events.Add(typeof(TEventType), found);
                }

                return (TEventType)found;
            }
        }
    }

    /// <summary>
    /// Base of all events. The newest subscriber is called first: a view model that subscribes a
    /// second handler to stop its playback relies on that handler running before the first one
    /// drops its client.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<Delegate> _subscribers = new List<Delegate>();

        /// <summary>Adds a subscriber.</summary>
        protected void AddSubscriber(Delegate subscriber)
        {
            lock (_subscribers)
            {
                _subscribers.Add(subscriber);
            }
        }

        /// <summary>A snapshot of the subscribers, newest first.</summary>
        protected Delegate[] GetSubscribers()
        {
            lock (_subscribers)
            {
                var subscribers = _subscribers.ToArray();
                Array.Reverse(subscribers);
                return subscribers;
            }
        }
    }

    /// <summary>An event without payload.</summary>
    public class PubSubEvent : EventBase
    {
        /// <summary>Subscribes <paramref name="action"/>.</summary>
        public void Subscribe(Action action)
        {
            AddSubscriber(action);
        }

        /// <summary>Calls every subscriber on the current thread.</summary>
        public void Publish()
        {
            foreach (Delegate subscriber in GetSubscribers())
            {
                ((Action)subscriber)();
            }
        }
    }

    /// <summary>An event carrying a payload.</summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        /// <summary>Subscribes <paramref name="action"/>.</summary>
        public void Subscribe(Action<TPayload> action)
        {
            AddSubscriber(action);
        }

        /// <summary>Calls every subscriber with <paramref name="payload"/> on the current thread.</summary>
        public void Publish(TPayload payload)
        {
            foreach (Delegate subscriber in GetSubscribers())
            {
                ((Action<TPayload>)subscriber)(payload);
            }
        }
    }
}

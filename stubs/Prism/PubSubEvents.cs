// Stand-in for Prism's Microsoft.Practices.Prism.PubSubEvents: only the members the app calls.
namespace Microsoft.Practices.Prism.PubSubEvents
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Hands out the events of the app.
    /// </summary>
    public interface IEventAggregator
    {
        /// <summary>
        /// Gets the one instance of an event type.
        /// </summary>
        /// <typeparam name="TEvent">The event type.</typeparam>
        /// <returns>The event.</returns>
        TEvent GetEvent<TEvent>() where TEvent : new();
    }

    /// <summary>
    /// Hands out one event object per event type.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> _events = new Dictionary<Type, object>();

        /// <summary>
        /// Gets the one instance of an event type.
        /// </summary>
        /// <typeparam name="TEvent">The event type.</typeparam>
        /// <returns>The event.</returns>
        public TEvent GetEvent<TEvent>() where TEvent : new()
        {
            lock (_events)
            {
                object e;
                if (!_events.TryGetValue(typeof(TEvent), out e))
                {
                    _events[typeof(TEvent)] = e = new TEvent();
                }

                return (TEvent)e;
            }
        }
    }

    /// <summary>
    /// An event that hands a payload to its subscribers.
    /// </summary>
    /// <typeparam name="TPayload">The payload type.</typeparam>
    public class PubSubEvent<TPayload>
    {
        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        /// <summary>
        /// Subscribes an action to the event.
        /// </summary>
        /// <param name="action">Called with each payload.</param>
        public void Subscribe(Action<TPayload> action)
        {
            lock (_subscribers)
            {
                _subscribers.Add(action);
            }
        }

        /// <summary>
        /// Hands a payload to every subscriber.
        /// </summary>
        /// <param name="payload">The payload.</param>
        public void Publish(TPayload payload)
        {
            Action<TPayload>[] subscribers;
            lock (_subscribers)
            {
                subscribers = _subscribers.ToArray();
            }

            foreach (Action<TPayload> action in subscribers)
            {
                action(payload);
            }
        }
    }
}

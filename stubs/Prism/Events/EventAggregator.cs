// Stand-in for Prism.Events (Prism is not served by the package registry here): an event aggregator that
// delivers each published payload to its subscribers; UIThread subscribers get it through the
// SynchronizationContext that was current when the aggregator was made, when there was one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out EventBase existing))
                {
                    existing = new TEventType { SynchronizationContext = _synchronizationContext };
                    _events[typeof(TEventType)] = existing;
                }

                return (TEventType)existing;
            }
        }
    }

    public abstract class EventBase
    {
        private readonly List<(Delegate Action, ThreadOption Option)> _subscriptions = new List<(Delegate, ThreadOption)>();

        public SynchronizationContext SynchronizationContext { get; set; }

        protected void InternalSubscribe(Delegate action, ThreadOption threadOption)
        {
            lock (_subscriptions)
            {
                _subscriptions.Add((action, threadOption));
            }
        }

        protected void InternalPublish(Action<Delegate> invoke)
        {
            List<(Delegate Action, ThreadOption Option)> subscriptions;
            lock (_subscriptions)
            {
                subscriptions = _subscriptions.ToList();
            }

            foreach (var subscription in subscriptions)
            {
                // A UIThread subscriber runs inline here when there is no context or it is already
                // current; Prism throws when subscribing without a context and otherwise always
                // posts.
                if (subscription.Option == ThreadOption.UIThread && SynchronizationContext != null
                    && SynchronizationContext != SynchronizationContext.Current)
                {
                    SynchronizationContext.Post(_ => invoke(subscription.Action), null);
                }
                else
                {
                    invoke(subscription.Action);
                }
            }
        }
    }

    public class PubSubEvent : EventBase
    {
        /// <summary>
        /// keepSubscriberReferenceAlive is ignored and nothing is returned, so the delegate is held
        /// strongly and cannot be unsubscribed; Prism holds a weak reference by default and returns
        /// a SubscriptionToken.
        /// </summary>
        public void Subscribe(Action action, ThreadOption threadOption = ThreadOption.PublisherThread, bool keepSubscriberReferenceAlive = false) =>
            InternalSubscribe(action, threadOption);

        public void Publish() => InternalPublish(action => ((Action)action)());
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public void Subscribe(Action<TPayload> action, ThreadOption threadOption = ThreadOption.PublisherThread, bool keepSubscriberReferenceAlive = false) =>
            InternalSubscribe(action, threadOption);

        public void Publish(TPayload payload) => InternalPublish(action => ((Action<TPayload>)action)(payload));
    }
}

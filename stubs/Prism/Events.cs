// Stand-in for the Prism package (Prism.Core): Prism.Events, the event aggregator with its
// PubSubEvent subscriptions, the members the program calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Runtime.ExceptionServices;

namespace Prism.Events
{
    /// <summary>On which thread a subscriber is called.</summary>
    public enum ThreadOption
    {
        PublisherThread,
        UIThread
    }

    /// <summary>Identifies one subscription, for Unsubscribe.</summary>
    public sealed class SubscriptionToken : IEquatable<SubscriptionToken>
    {
        private readonly Guid _id = Guid.NewGuid();

        public bool Equals(SubscriptionToken other) => other != null && other._id == _id;

        public override bool Equals(object obj) => Equals(obj as SubscriptionToken);

        public override int GetHashCode() => _id.GetHashCode();
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>Holds one event object per event type; UIThread subscribers run on the context that made the aggregator.</summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext _uiContext = SynchronizationContext.Current;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out EventBase existing))
                {
                    existing = new TEventType { SynchronizationContext = _uiContext };
                    _events.Add(typeof(TEventType), existing);
                }

                return (TEventType)existing;
            }
        }
    }

    /// <summary>
    /// The subscriptions of one event. A subscriber is held weakly; one whose target has been collected is
    /// dropped at the next publish.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public SynchronizationContext SynchronizationContext { get; set; }

        protected SubscriptionToken InternalSubscribe(Delegate action, ThreadOption threadOption)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            if (threadOption == ThreadOption.UIThread && SynchronizationContext == null)
            {
                throw new InvalidOperationException("UIThread subscriptions need an aggregator made on the UI thread.");
            }

            var subscription = new Subscription(new DelegateReference(action), threadOption);
            lock (_subscriptions)
            {
                _subscriptions.Add(subscription);
            }

            return subscription.Token;
        }

        protected void InternalPublish(params object[] arguments)
        {
            List<Subscription> live = new List<Subscription>();
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => !s.Action.IsAlive);
                live.AddRange(_subscriptions);
            }

            foreach (Subscription subscription in live)
            {
                Delegate action = subscription.Action.Target;
                if (action == null)
                {
                    continue;
                }

                switch (subscription.ThreadOption)
                {
                    case ThreadOption.UIThread:
                        SynchronizationContext.Post(_ => Invoke(action, arguments), null);
                        break;
                    default:
                        Invoke(action, arguments);
                        break;
                }
            }
        }

        // A subscriber's exception reaches the publisher as it was thrown.
        private static void Invoke(Delegate action, object[] arguments)
        {
            try
            {
                action.DynamicInvoke(arguments);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Token.Equals(token));
            }
        }

        private sealed class Subscription
        {
            public Subscription(DelegateReference action, ThreadOption threadOption)
            {
                Action = action;
                ThreadOption = threadOption;
            }

            public SubscriptionToken Token { get; } = new SubscriptionToken();

            public DelegateReference Action { get; }

            public ThreadOption ThreadOption { get; }
        }

        /// <summary>A delegate held through a weak reference to its target (strongly when it is static).</summary>
        private sealed class DelegateReference
        {
            private readonly Delegate _strong;
            private readonly WeakReference _target;
            private readonly MethodInfo _method;
            private readonly Type _delegateType;

            public DelegateReference(Delegate action)
            {
                if (action.Target == null)
                {
                    _strong = action;
                }
                else
                {
                    _target = new WeakReference(action.Target);
                    _method = action.Method;
                    _delegateType = action.GetType();
                }
            }

            public bool IsAlive => _strong != null || _target.IsAlive;

            public Delegate Target
            {
                get
                {
                    if (_strong != null)
                    {
                        return _strong;
                    }

                    object target = _target.Target;
                    return target == null ? null : Delegate.CreateDelegate(_delegateType, target, _method);
                }
            }
        }
    }

    /// <summary>An event with no payload.</summary>
    public class PubSubEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action) => Subscribe(action, ThreadOption.PublisherThread);

        /// <summary>The subscriber is held weakly, as long as its target lives.</summary>
        public SubscriptionToken Subscribe(Action action, ThreadOption threadOption) => InternalSubscribe(action, threadOption);

        public void Publish() => InternalPublish();
    }

    /// <summary>An event whose subscribers get a payload of type TPayload.</summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action) => Subscribe(action, ThreadOption.PublisherThread);

        /// <summary>The subscriber is held weakly, as long as its target lives.</summary>
        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption) => InternalSubscribe(action, threadOption);

        public void Publish(TPayload payload) => InternalPublish(payload);
    }
}

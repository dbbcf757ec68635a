using System;
using Prism.Events;

namespace Pelvilor.Common
{
    /// <summary>
    /// Publish and subscribe by message type, through the application's event aggregator.
    /// </summary>
    public class EventBus
    {
        private readonly IEventAggregator eventAggregator;

        public EventBus(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public void Publish<T>(T message)
        {
            eventAggregator.GetEvent<PubSubEvent<T>>().Publish(message);
        }

        public SubscriptionToken Subscribe<T>(Action<T> handler)
        {
            var token = eventAggregator.GetEvent<PubSubEvent<T>>().Subscribe(handler);
            unsubscribe += t => { if (t == token) eventAggregator.GetEvent<PubSubEvent<T>>().Unsubscribe(t); };
            return token;
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            unsubscribe?.Invoke(token);
        }

        private Action<SubscriptionToken> unsubscribe;
    }
}

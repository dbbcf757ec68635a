using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;
using System;

namespace PrideZa.SharedSettings
{
    /// <summary>
    /// Keeps change subscriptions keyed by subscription id. Each subscription holds the keys built
    /// from a property call chain and the action to run when any of those keys is written.
    /// </summary>
    public class SubscribersManager : ISubscribersManager
    {
        private readonly IKeyBuilder keyBuilder;
        private readonly ConcurrentDictionary<object, Subscriber> subscribers = new ConcurrentDictionary<object, Subscriber>();

        public SubscribersManager(IKeyBuilder keyBuilder)
        {
            this.keyBuilder = keyBuilder;
        }

        /// <summary>
        /// Adds the action and its keys to the conccurrent dictionary
        /// </summary>
        /// <param name="callChain">Key representation of the Property</param>
        /// <param name="action">Action invoked when any Key in dictionary is subscribed to</param>
        /// <param name="subscriptionId">Id of the key stored in dictionary</param>
        /// <exception cref="InvalidOperationException">This subscribe ID has already been registered</exception>
        public void Subscribe<TRoot, T>(Expression<Func<TRoot, T>> callChain, Action action, object subscriptionId = null) where TRoot : IRoot, new()
        {
            var keys = keyBuilder.BuildKeys(callChain);
            // Without an id a fresh Guid is used, which the caller never gets back, so such a
            // subscription cannot be unsubscribed.
            if (subscriptionId == null)
                subscriptionId = Guid.NewGuid();
            // TryAdd keeps registration atomic under concurrency. A duplicate id throws instead of
            // replacing the existing subscriber.
            if (!subscribers.TryAdd(subscriptionId, new Subscriber { Keys = keys, Action = action }))
                throw new InvalidOperationException("This subscribe ID has already been registered");
        }

        /// <summary>
        /// Removes action and its keys from the concurrent dictionary
        /// </summary>
        /// <param name="subscriptionId">Id of the stored key in dictionary</param>
        /// <exception cref="InvalidOperationException">The subscribe ID cannot be unregistered because it was not registered</exception>
        public void Unsubscribe(object subscriptionId)
        {
            // Unsubscribing an unknown or already removed id throws, so double unsubscribe is an
            // error.
            if (!subscribers.TryRemove(subscriptionId, out _))
                throw new InvalidOperationException("The subscribe ID cannot be unregistered because it was not registered");
        }

        /// <summary>
        /// Invoke action stored in dictionary to which keys belong.
        /// </summary>
        /// <param name="keys">HashSet of key values to invoke action</param>
        /// <param name="provider">Provider which represent how and where to store data or fetch data
        /// see <seealso cref="IWriteOnlyProvider"/></param>
        public void Trigger(ICollection<Key> keys, IWriteOnlyProvider provider)
        {
            // Enumerating the concurrent dictionary's values tolerates subscribe and unsubscribe
            // calls made from other threads or from inside an action. Actions run synchronously on
            // the caller's thread.
            foreach (var subscriber in subscribers.Values)
            {
                // intersect a subscriber's keys with the changed keys (in the Write method) 
                // to know if Trigger() should be called...
                // but do not trigger Provider settings (exclude WindowUnsavedChangesProvider)
                if (subscriber.Keys.Intersect(keys).Any() &&
                    provider.GetType() != typeof(WindowUnsavedChangesProvider))
                {
                    // An exception thrown by an action stops the loop, and later subscribers are
                    // not notified.
                    subscriber.Action();
                }
            }
        }

        private class Subscriber
        {
            public SortedSet<Key> Keys { get; set; }
            public Action Action { get; set; }
        }
    }
}

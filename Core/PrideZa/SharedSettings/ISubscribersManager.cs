using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;

namespace PrideZa.SharedSettings
{
    /// <summary>
    /// Calls the actions subscribed to keys when some of them are written.
    /// </summary>
    public interface ISubscribersManager
    {
        void Subscribe<TRoot, T>(Expression<Func<TRoot, T>> callChain, Action action, object subscriptionId = null) where TRoot : IRoot, new();

        void Unsubscribe(object subscriptionId);

        void Trigger(ICollection<Key> keys, IWriteOnlyProvider provider);
    }
}

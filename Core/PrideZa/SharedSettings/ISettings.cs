using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;

namespace PrideZa.SharedSettings
{
    /// <summary>
    /// Settings of the tree TRoot read from its providers in turn (the first that holds a key gives its
    /// value) and written to one of them; subscribers are told of the keys written.
    /// </summary>
    public interface ISettings<TRoot> where TRoot : IRoot, new()
    {
        T Fetch<T>(Expression<Func<TRoot, T>> callChain);

        Task<T> FetchAsync<T>(Expression<Func<TRoot, T>> callChain, CancellationToken cancellationToken = default);

        Task<bool> ExistsAsync<T>(Expression<Func<TRoot, T>> callChain, CancellationToken cancellationToken = default);

        void Write<T>(Expression<Func<TRoot, T>> callChain, T objectToSave, IWriteOnlyProvider provider, bool notifySubscribers = true);

        void Write<T>(SortedSet<Key> keys, object toSave, IWriteOnlyProvider provider);

        Task WriteAsync<T>(Expression<Func<TRoot, T>> callChain, T objectToSave, IWriteOnlyProvider provider, CancellationToken cancellationToken = default, bool notifySubscribers = true);

        Task WriteAsync(SortedSet<Key> keys, object toSave, IWriteOnlyProvider provider, CancellationToken cancellationToken = default);

        void Subscribe<T>(Expression<Func<TRoot, T>> callChain, Action action, object subscriptionId = null);

        void Unsubscribe(object subscriptionId);

        TProvider GetProvider<TProvider>() where TProvider : IReadOnlyProvider;
    }
}

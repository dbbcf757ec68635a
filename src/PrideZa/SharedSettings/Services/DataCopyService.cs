/*
 * Copies settings from one provider to another and then notifies subscribers whose keys overlap
 * the copied keys. Each method reads first, writes second and triggers last, so a subscriber's
 * action runs only after the destination write has returned.
 */
using PrideZa.SharedSettings.Extensions;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

namespace PrideZa.SharedSettings.Services
{
    public class DataCopyService : IDataCopyService
    {
        private readonly ISubscribersManager subscribersManager;
        private readonly IKeyBuilder keyBuilder;

        public DataCopyService(ISubscribersManager subscribersManager, IKeyBuilder keyBuilder)
        {
            this.subscribersManager = subscribersManager;
            this.keyBuilder = keyBuilder;
        }
        public void Copy(IReadOnlyProvider sourceProvider, IWriteOnlyProvider destinationProvider)
        {
            var itemsToWrite = sourceProvider.FetchAll();
            destinationProvider.Write(itemsToWrite);
            subscribersManager.Trigger(itemsToWrite.Keys, destinationProvider);
        }

        public async Task CopyAsync(IReadOnlyProvider sourceProvider, IWriteOnlyProvider destinationProvider, CancellationToken cancellationToken = default)
        {
            var itemsToWrite = await sourceProvider.FetchAllAsync(cancellationToken);
            await destinationProvider.WriteAsync(itemsToWrite, cancellationToken);
            subscribersManager.Trigger(itemsToWrite.Keys, destinationProvider);
        }

        public async Task CopyAsync<TRoot>(IReadOnlyProvider sourceProvider, IWriteOnlyProvider destinationProvider, CancellationToken cancellationToken = default) where TRoot : IRoot, new()
        {
            // Building keys for the whole root lists every leaf key of TRoot with its type, so the
            // source is asked for all of them, not only the keys it already holds.
            var keys = keyBuilder.BuildKeyTypes((TRoot root) => root);
            var values = await sourceProvider.FetchAsync(keys, cancellationToken);

            // Keys and values are paired by position, relying on FetchAsync returning one value
            // per key in key order with null where missing; nulls are dropped, so 5 keys with 2
            // missing write 3 entries.
            var itemsToWrite = keys.Select(key => key.Key)
                .Zip(values, (key, value) => new KeyValuePair<Key, object>(key, value))
                .Where(item => item.Value != null)
                .ToSortedDictionary();

            await destinationProvider.WriteAsync(itemsToWrite, cancellationToken);

            // Subscribers are triggered on all built keys, including those dropped as null.
            subscribersManager.Trigger(keys.Select(key => key.Key).ToList(), destinationProvider);
        }
    }
}

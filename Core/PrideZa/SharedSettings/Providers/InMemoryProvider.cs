using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.SharedSettings.Extensions;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers
{
    /// <summary>
    /// Settings held in memory for the run (the values being edited, ...). A key is read only with the
    /// version it was written with.
    /// </summary>
    public class InMemoryProvider : IProvider
    {
        private readonly object sync = new object();
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();
        private readonly Dictionary<string, Key> keys = new Dictionary<string, Key>();

        public List<object> Fetch(SortedSet<KeyWithType> keysToFetch)
        {
            lock (sync)
                return keysToFetch.Select(key => items.TryGetValue(key.Key.ToString(), out object value) ? value : null).ToList();
        }

        public Task<List<object>> FetchAsync(SortedSet<KeyWithType> keysToFetch, CancellationToken cancellationToken = default) => Task.FromResult(Fetch(keysToFetch));

        public SortedDictionary<Key, object> FetchAll()
        {
            lock (sync)
                return items.Select(item => new KeyValuePair<Key, object>(keys[item.Key], item.Value)).ToSortedDictionary();
        }

        public Task<SortedDictionary<Key, object>> FetchAllAsync(CancellationToken cancellationToken = default) => Task.FromResult(FetchAll());

        public void Write(SortedDictionary<Key, object> itemsToWrite)
        {
            lock (sync)
            {
                foreach (var item in itemsToWrite)
                {
                    items[item.Key.ToString()] = item.Value;
                    keys[item.Key.ToString()] = item.Key;
                }
            }
        }

        public Task WriteAsync(SortedDictionary<Key, object> itemsToWrite, CancellationToken cancellationToken = default)
        {
            Write(itemsToWrite);
            return Task.CompletedTask;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;

namespace PrideZa.SharedSettings.Services
{
    public class MigrationService<TRoot> : IMigrationService<TRoot> where TRoot : IRoot, new()
    {
        private readonly IKeyBuilder keyBuilder;

        public MigrationService(IKeyBuilder keyBuilder)
        {
            this.keyBuilder = keyBuilder;
        }

        public IReadOnlyCollection<Key> Migrate(IReadOnlyProvider source, IWriteOnlyProvider destination)
        {
            var current = keyBuilder.BuildKeys((TRoot root) => root).ToDictionary(key => string.Join("/", key.KeyParts));
            var items = new SortedDictionary<Key, object>();
            foreach (var stored in source.FetchAll())
            {
                if (stored.Value != null && current.TryGetValue(string.Join("/", stored.Key.KeyParts), out Key key))
                    items[key] = stored.Value;
            }

            destination.Write(items);
            return items.Keys;
        }
    }
}

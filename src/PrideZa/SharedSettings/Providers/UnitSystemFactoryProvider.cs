/*
 * Read-only provider whose values come from an in-memory settings tree supplied by a subclass
 * through TreeData. FetchAll builds the sorted key set for TRoot and flattens TreeData into a
 * value sequence, then pairs them by position. The value order must therefore follow the sorted
 * key order, and Zip stops at the shorter sequence. The async methods wrap the synchronous
 * results.
 */
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.SharedSettings.Extensions;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers;

public abstract class UnitSystemFactoryProvider<TRoot>(IKeyBuilder keyBuilder, IValuesToObjectTreeConverter valuesToObjectTreeConverter)
    : IReadOnlyProvider where TRoot : IRoot, new()
{
    private readonly IKeyBuilder keyBuilder = keyBuilder;
    private readonly IValuesToObjectTreeConverter valuesToObjectTreeConverter = valuesToObjectTreeConverter;

    protected abstract TRoot TreeData { get; }

    /// <summary>
    /// Every call rebuilds the full dictionary. A key that is not found yields null at its
    /// position, so the list follows the sorted order of keys. The lookup uses Key.CompareTo, which
    /// ignores the version.
    /// </summary>
    public List<object> Fetch(SortedSet<KeyWithType> keys)
    {
        SortedDictionary<Key, object> allItems = FetchAll();

        return keys.Select(key =>
        {
            if (!allItems.ContainsKey(key.Key))
            {
                return null;
            }
            return allItems[key.Key];
        }).ToList();
    }

    public Task<List<object>> FetchAsync(SortedSet<KeyWithType> keys, CancellationToken cancellationToken = default)
    {
        return Task.FromResult(Fetch(keys));
    }

    public SortedDictionary<Key, object> FetchAll()
    {
        SortedSet<Key> keys = keyBuilder.BuildKeys<TRoot, TRoot>(root => root);
        IEnumerable<object> values = valuesToObjectTreeConverter.ConvertBack(TreeData);
        return keys.Zip(values, (key, value) => new KeyValuePair<Key, object>(key, value)).ToSortedDictionary();
    }

    public Task<SortedDictionary<Key, object>> FetchAllAsync(CancellationToken cancellationToken = default)
    {
        return Task.FromResult(FetchAll());
    }
}

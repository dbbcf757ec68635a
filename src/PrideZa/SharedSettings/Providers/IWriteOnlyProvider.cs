using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers;

/// <summary>
/// Writing side of a settings store. Items come keyed and sorted by Key, so each key appears at
/// most once per write.
/// </summary>
public interface IWriteOnlyProvider
{
    /// <summary>
    /// Writes values to providers.
    /// </summary>
    /// <param name="items">Values to write with the keys.</param>
    void Write(SortedDictionary<Key, object> items);

    /// <summary>
    /// Async writes values to providers.
    /// </summary>
    /// <param name="items">Values to write with the keys.</param>
    Task WriteAsync(SortedDictionary<Key, object> items, CancellationToken cancellationToken = default);
}

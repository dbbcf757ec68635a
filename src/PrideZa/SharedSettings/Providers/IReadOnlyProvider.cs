using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers;

/// <summary>
/// Reading side of a settings store. Fetch takes a sorted set of keys with their types so each
/// stored value can be deserialized to its type; FetchAll returns every stored key and value,
/// sorted by Key. The async forms take a cancellation token that defaults to none.
/// </summary>
public interface IReadOnlyProvider
{
    /// <summary>
    /// Gets values from providers.
    /// </summary>
    /// <param name="keys">Keys with type to read.</param>
    /// <returns>Values stored with the <see paramref="key"/> deserialized based on type.</returns>
    List<object> Fetch(SortedSet<KeyWithType> keys);

    /// <summary>
    /// Gets values from providers.
    /// </summary>
    /// <param name="keys">Keys with type to read.</param>
    /// <returns>Values stored with the <see paramref="key"/> deserialized based on type.</returns>
    Task<List<object>> FetchAsync(SortedSet<KeyWithType> keys, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets all values stored in providers.
    /// </summary>
    /// <returns>Set of all existing keys (<see cref="Key"/>) and their values.</returns>
    SortedDictionary<Key, object> FetchAll();

    /// <summary>
    /// Async gets all values stored in providers.
    /// </summary>
    /// <returns>Set of all existing keys (<see cref="Key"/>) and their values.</returns>
    Task<SortedDictionary<Key, object>> FetchAllAsync(CancellationToken cancellationToken = default);
}

using System.Threading;
using System.Threading.Tasks;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;

namespace PrideZa.SharedSettings.Services;

/// <summary>
/// Service for copying all data from provider to another provider.
/// </summary>
public interface IDataCopyService
{
    /// <summary>
    /// Copies the data from the <paramref name="sourceProvider"/> to the <paramref name="destinationProvider"/>.
    /// </summary>
    /// <param name="sourceProvider">Source provider.</param>
    /// <param name="destinationProvider">Destination provider.</param>
    void Copy(IReadOnlyProvider sourceProvider, IWriteOnlyProvider destinationProvider);

    /// <summary>
    /// Async copies the data from the <paramref name="sourceProvider"/> to the <paramref name="destinationProvider"/>.
    /// </summary>
    /// <param name="sourceProvider">Source provider.</param>
    /// <param name="destinationProvider">Destination provider.</param>
    Task CopyAsync(IReadOnlyProvider sourceProvider, IWriteOnlyProvider destinationProvider,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Async copies the data from the <paramref name="sourceProvider"/> to the <paramref name="destinationProvider"/>.
    /// </summary>
    /// <param name="sourceProvider">Source provider.</param>
    /// <param name="destinationProvider">Destination provider.</param>
    Task CopyAsync<TRoot>(IReadOnlyProvider sourceProvider, IWriteOnlyProvider destinationProvider,
        CancellationToken cancellationToken = default) where TRoot : IRoot, new();
}

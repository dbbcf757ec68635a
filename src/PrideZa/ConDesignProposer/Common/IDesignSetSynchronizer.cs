using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// Responsible for synchronization of cloud and local DBs
    /// </summary>
    public interface IDesignSetSynchronizer
    {
        /// <summary>
        /// Synchronizes cloud DB with in-memory cache
        /// </summary>
        Task PullAllDataFromCloudAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Counterpart of the pull: fills state from the local cache instead of the cloud.
        /// </summary>
        Task LoadAllDataFromCacheAsync(CancellationToken cancellationToken);
    }
}

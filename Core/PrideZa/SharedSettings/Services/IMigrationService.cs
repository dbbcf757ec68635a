using System.Collections.Generic;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;

namespace PrideZa.SharedSettings.Services
{
    /// <summary>
    /// Brings the stored settings of the tree TRoot to the keys of this version.
    /// </summary>
    public interface IMigrationService<TRoot> where TRoot : IRoot, new()
    {
        /// <summary>
        /// Copies into the destination the settings of the source whose keys this version has,
        /// whatever version they were stored with; gives the keys copied.
        /// </summary>
        IReadOnlyCollection<Key> Migrate(IReadOnlyProvider source, IWriteOnlyProvider destination);
    }
}

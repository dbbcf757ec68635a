/*
 * Data access contract in which items, sets and user attributes are IQueryable, so callers can
 * compose queries, while pictures come back as byte arrays, one at a time or in a batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.ConDesignProposer.Common
{
    public interface IConDesignRepository
    {
        IQueryable<ConDesignItem> ConDesignItems { get; }

        /// <summary>
        /// This is a plain IEnumerable, so LINQ over it runs in memory.
        /// </summary>
        IEnumerable<ConDesignItem> LocalConDesignItems { get; }

        IQueryable<ConDesignSet> ConDesignSets { get; }

        IQueryable<ConDesignItemUserAttributes> UserAttributes { get; }

        Task<byte[]> GetPictureAsync(Guid pictureId, CancellationToken cancellationToken);

        Task<IDictionary<Guid, byte[]>> GetPicturesAsync(IEnumerable<Guid> pictureIds, CancellationToken cancellationToken);
        Task InitializeIdeaSetAsync();
    }
}

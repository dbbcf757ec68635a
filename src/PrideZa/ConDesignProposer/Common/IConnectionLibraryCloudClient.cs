/*
 * Asynchronous client for a cloud connection library. Sets, item lists and single pictures or
 * created sets come back as raw byte arrays that the caller must decode. Single items come back
 * typed, and batch calls return dictionaries keyed by item Guid. There are three publish paths:
 * one takes the item together with its picture and project bytes, and two take a CdiPublishData,
 * which carries upload ids instead of bytes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.ConDesignProposer.Common
{
    public interface IConnectionLibraryCloudClient
    {
        Task<byte[]> GetDesignSetsAsync(CancellationToken cancellationToken);

        Task<byte[]> GetDesignSetAsync(Guid designSetId, CancellationToken cancellationToken);

        Task<byte[]> CreateDesignSetAsync(ConDesignSet designSet, CancellationToken cancellationToken);

        Task<byte[]> GetDesignItemsAsync(Guid designSetId, CancellationToken cancellationToken);

        Task<IConDesignItem> GetDesignItem(Guid designItemId, CancellationToken cancellationToken);

        Task<byte[]> GetDesignItemPictureAsync(Guid designItemId, CancellationToken cancellationToken);

        Task<IDictionary<Guid, byte[]>> GetDesignItemPicturesAsync(IEnumerable<Guid> designItemIds, CancellationToken cancellationToken);

        Task<string> GetDesignItemTemplateAsync(Guid designItemId, CancellationToken cancellationToken);

        Task<IDictionary<Guid, string>> GetDesignItemTemplatesAsync(IEnumerable<Guid> designItemIds, CancellationToken cancellationToken);

        Task PublishDesignItemForTrainingAsync(Guid designItemId, CancellationToken cancellationToken);

        Task<IConDesignItem> PublishAsync(IConDesignItem designItem, byte[] picture, byte[] publishedProject, CancellationToken cancellationToken, ConDesignSetType type);

        Task<IConDesignItem> Publish_V8_Async(CdiPublishData publishData, CancellationToken cancellationToken);

        Task<IConDesignItem> PublishFromDesktop_V9_Async(CdiPublishData publishData, CancellationToken cancellationToken, ConDesignSetType conDesignSetType);

        Task DeleteDesignItemAsync(Guid designItemId, CancellationToken cancellationToken);

        Task UpdateDesignItemAsync(IConDesignItem designItem, CancellationToken cancellationToken);

        /// <summary>
        /// IsAvailable and GetPreSignedUrl are the only members without a cancellation token.
        /// </summary>
        Task<bool> IsAvailable();

        /// <summary>
        /// Takes the item id as a string, unlike the Guid ids used by the other members.
        /// </summary>
        Task<bool> IsPredictableAsync(string designItemId, CancellationToken cancellationToken);

        /// <summary>
        /// Asks for count pre-signed URLs in one call.
        /// </summary>
        Task<IEnumerable<PreSignedUrl>> GetPreSignedUrl(int count);
    }
}

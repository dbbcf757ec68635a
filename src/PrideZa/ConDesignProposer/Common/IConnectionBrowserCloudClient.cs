/*
 * Declares the asynchronous operations of a cloud client for design sets and design items. The
 * operations cover listing, fetching, creating, publishing, updating and deleting, plus an
 * availability check. Most read operations return raw byte arrays, while item lookup and
 * publishing return an IConDesignItem.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.ConDesignProposer.Common
{
	public interface IConnectionBrowserCloudClient
	{
		Task<byte[]> GetDesignSetsAsync(CancellationToken cancellationToken);

		Task<byte[]> GetDesignSetAsync(Guid designSetId, CancellationToken cancellationToken);

		Task<byte[]> CreateDesignSetAsync(ConDesignSet designSet, CancellationToken cancellationToken);

		Task<byte[]> GetDesignItemsAsync(Guid designSetId, CancellationToken cancellationToken);

		Task<bool> DeleteDesignSetAsync(Guid designSetId, CancellationToken cancellationToken);

		Task<IConDesignItem> GetDesignItem(Guid designItemId, CancellationToken cancellationToken);

		Task<byte[]> GetDesignItemPictureAsync(Guid designItemId, CancellationToken cancellationToken);

		/// <summary>
		/// The cancellation token comes before the set type here, unlike every other method, where
		/// it is the last parameter.
		/// </summary>
		Task<IConDesignItem> PublishAsync(IConDesignItem designItem, byte[] picture, byte[] publishedProject, CancellationToken cancellationToken, ConDesignSetType type);

		Task DeleteDesignItemAsync(Guid designItemId, CancellationToken cancellationToken);

		Task UpdateDesignItemAsync(IConDesignItem designItem, CancellationToken cancellationToken);

		/// <summary>
		/// Takes no cancellation token, unlike the other operations.
		/// </summary>
		Task<bool> IsAvailable();
	}
}

/*
 * Publishes an item with its picture and project bytes into a given set type, and offers an
 * availability check.
 */
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.ConDesignProposer.Common
{
    public interface IPublisher
    {
        Task PublishAsync(IConDesignItem designItem, byte[] picture, byte[] publishedProject, CancellationToken cancellationToken, ConDesignSetType designSetType);

        Task<bool> IsAvailableAsync();
    }
}

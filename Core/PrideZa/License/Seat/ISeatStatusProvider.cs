using System.Threading;
using System.Threading.Tasks;
using PrideZa.License.Auth;

namespace PrideZa.License.Seat
{
    /// <summary>
    /// The seat of this program, reserved on the licence server for the features asked for.
    /// </summary>
    public interface ISeatStatusProvider
    {
        Task<ISeatStatus> GetSeatStatusAsync(EmbeddedOperationMode signInMode, CancellationToken cancellationToken);

        Task ReserveSeatAsync(FeatureId[] checkedFeatures, CancellationToken cancellationToken);
    }
}

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.License.Tools;

namespace PrideZa.License.Seat
{
    /// <summary>
    /// The licence server's seat service.
    /// </summary>
    public interface IAccountApiWebServiceClient
    {
        Task<List<IFeatureSeatStatus>> GetAllAvailableFeaturesSeatStatus(string licenseId);

        Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, CancellationToken cancellationToken);

        Task<SeatToken> ReserveSeatAsync(List<IFeature> requestedFeatures, ProductMajorVersion productVersion, string hardwareId, AnalyticalDataModel analyticsDataModel, CancellationToken cancellationToken);

        Task ReleaseSeatAsync(SeatToken seatToken, AnalyticalDataModel analyticsDataModel, CancellationToken cancellationToken);

        Task<SeatToken> RefreshSeatAsync(SeatToken seatToken, AnalyticalDataModel analyticsDataModel, CancellationToken cancellationToken);
    }
}

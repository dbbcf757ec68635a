using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Licensing;
using PrideZa.License.Auth;
using PrideZa.License.Tools;

namespace PrideZa.License.Seat
{
    /// <summary>
    /// The seat kept by the seat token keeper: the one stored and trusted, else one reserved now for
    /// the features the licence configuration asks for (the connection modeller's editions have no setting).
    /// </summary>
    internal class SeatStatusProvider : ISeatStatusProvider
    {
        private readonly SeatTokenKeeper seatTokenKeeper;
        private readonly IConfigurationStorage configurationStorage;

        public SeatStatusProvider(SeatTokenKeeper seatTokenKeeper, IConfigurationStorage configurationStorage)
        {
            this.seatTokenKeeper = seatTokenKeeper;
            this.configurationStorage = configurationStorage;
        }

        public async Task<ISeatStatus> GetSeatStatusAsync(EmbeddedOperationMode signInMode, CancellationToken cancellationToken)
        {
            SeatToken token = await seatTokenKeeper.GetSeatTokenAsync(cancellationToken);
            if (token == null)
            {
                IConfigurationOptions options = configurationStorage.LoadConfigurationOptions();
                FeatureId[] requested = Enum.GetValues<FeatureId>().Where(id => id < FeatureId.CM_CSFCO && options.GetFeatureRequestedStatus(id)).ToArray();
                token = await seatTokenKeeper.ReserveFeaturesAsync(requested, cancellationToken, signInMode);
            }

            return new SeatStatus(token);
        }

        public async Task ReserveSeatAsync(FeatureId[] checkedFeatures, CancellationToken cancellationToken)
        {
            await seatTokenKeeper.ReserveFeaturesAsync(checkedFeatures ?? new FeatureId[0], cancellationToken, EmbeddedOperationMode.StandaloneMode);
        }
    }
}

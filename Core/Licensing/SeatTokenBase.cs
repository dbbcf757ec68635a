using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Common;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;

namespace Licensing
{
    /// <summary>
    /// The seat token of this computer: reserved on the licence server for features, checked against
    /// the server's signature, and kept in the seat storage between runs.
    /// </summary>
    internal class SeatTokenBase
    {
        private static readonly IIdeaLogger Logger = IdeaDiagnostics.GetLogger("licensing.seattoken");

        protected readonly IAvailableFeaturesCache availableFeaturesCache;
        private readonly IAccountApiWebServiceClient client;
        private readonly ISeatStorage seatStorage;
        protected readonly IConfigurationStorage configurationStorage;
        protected readonly IAuthenticationStorage authenticationStorage;
        private readonly IHardwareIdGetter hardwareIdGetter;
        protected readonly ICrossProcessCommunication communication;
        private readonly IJwtSignatureChecker jwtSignatureChecker;
        protected readonly IAuthenticationInformationProvider authenticationInformationProvider;
        private readonly ITimeProvider timeProvider;
        protected readonly IDE ide;
        private readonly IProductVersionGetter productVersionGetter;

        public SeatTokenBase(IAvailableFeaturesCache availableFeaturesCache, IAccountApiWebServiceClient accountApiWebServiceClient, ISeatStorage seatStorage, IConfigurationStorage configurationStorage, IAuthenticationStorage authenticationStorage, IHardwareIdGetter hardwareIdGetter, ICrossProcessCommunication communicationServer, IJwtSignatureChecker jwtSignatureChecker, IAuthenticationInformationProvider authenticationInformationProvider, ITimeProvider timeProvider, IDE ide, IProductVersionGetter productVersionGetter)
        {
            this.availableFeaturesCache = availableFeaturesCache;
            client = accountApiWebServiceClient;
            this.seatStorage = seatStorage;
            this.configurationStorage = configurationStorage;
            this.authenticationStorage = authenticationStorage;
            this.hardwareIdGetter = hardwareIdGetter;
            communication = communicationServer;
            this.jwtSignatureChecker = jwtSignatureChecker;
            this.authenticationInformationProvider = authenticationInformationProvider;
            this.timeProvider = timeProvider;
            this.ide = ide;
            this.productVersionGetter = productVersionGetter;
        }

        /// <summary>
        /// The stored seat token, if the server signed it, it is this computer's and it has not
        /// expired; a token that fails is dropped and null comes back.
        /// </summary>
        public async Task<SeatToken> GetSeatTokenAsync(CancellationToken cancellationToken)
        {
            string stored = seatStorage.LoadSeatToken();
            if (string.IsNullOrEmpty(stored))
                return null;
            try
            {
                var token = new SeatToken(stored);
                jwtSignatureChecker.EnsureSeatTokenIsTrusted(token);
                if (token.HardwareId != await hardwareIdGetter.GetHardwareIdAsync())
                    throw new InvalidTokenException("The seat token is another computer's.", InvalidTokenRecoveryType.DisposeToken, token);
                if (token.ValidTo < timeProvider.UtcNow)
                    throw new InvalidTokenException("The seat token has expired.", InvalidTokenRecoveryType.DisposeToken, token);
                return token;
            }
            catch (Exception ex)
            {
                Logger.LogInformation("The stored seat token is not used", ex);
                InvalidateSeat();
                return null;
            }
        }

        /// <summary>
        /// Reserves a seat for the features on the licence server; the token it gives is checked
        /// and stored. A refusal of the server comes back as its exception.
        /// </summary>
        public async Task<SeatToken> ReserveFeaturesAsync(FeatureId[] features, CancellationToken cancellationToken, EmbeddedOperationMode signInMode)
        {
            string hardwareId = await hardwareIdGetter.GetHardwareIdAsync();
            List<IFeature> requested = features.Select(FeatureFactory.Create).ToList();
            bool keepSeatReserved = configurationStorage?.LoadConfigurationOptions().KeepSeatReserved ?? false;
            SeatToken token = await client.ReserveSeatAsync(requested, productVersionGetter.GetProductMajorVersion(), hardwareId, CreateReservationInfo(keepSeatReserved), cancellationToken);
            jwtSignatureChecker.EnsureSeatTokenIsTrusted(token);
            await SaveSeatTokenAsync(token, cancellationToken);
            return token;
        }

        public Task SaveSeatTokenAsync(SeatToken seatToken, CancellationToken cancellationToken)
        {
            seatStorage.SaveSeatToken(seatToken.ReservationToken);
            return Task.CompletedTask;
        }

        public void InvalidateSeat() => seatStorage.DeleteSeatToken();

        protected AnalyticalDataModel CreateReservationInfo(bool keepSeatReserved) => new AnalyticalDataModel(keepSeatReserved);
    }
}

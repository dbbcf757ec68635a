/*
 * Keeps a reserved license seat alive by refreshing its token on a 30-second cycle. A periodic
 * runner calls RefreshSeatAsync, which goes through cross-process communication so that only the
 * instance reporting itself as master contacts the account service and saves the result. When the
 * service reports an invalid token, the seat is invalidated and its features are reserved again.
 * Dispose stops the runner.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Common;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Exceptions;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
namespace Licensing
{
    /// <summary>
    /// Keeps the seat token reserved by refreshing it periodically.
    /// </summary>
    internal class SeatTokenKeeper : SeatTokenBase, IDisposable
    {
        /// <summary>
        /// Flag: Has Dispose already been called?
        /// </summary>
        private bool disposed;

        /// <summary>
        /// The account API web service client.
        /// </summary>
        private readonly IAccountApiWebServiceClient accountApiWebServiceClient;

        /// <summary>
        /// Cross process communication.
        /// </summary>
        private readonly ICrossProcessCommunication crossProcessCommunication;

        /// <summary>
        /// A single static logger is shared by every instance of the keeper.
        /// </summary>
        private static readonly IIdeaLogger Logger = IdeaDiagnostics.GetLogger(ResourceStrings.Get(2124), (LoggerCreationOptions)1);

        /// <summary>
        /// Periodically refreshes the seat.
        /// </summary>
        private PeriodicTaskRunner periodicTaskRunner;

        /// <summary>
        /// The check period
        /// </summary>
        private readonly TimeSpan checkPeriod = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Initializes a new instance of the <see cref="SeatTokenKeeper" /> class.
        /// </summary>
        /// <param name="availableFeaturesCache">The available features grid.</param>
        /// <param name="accountApiWebServiceClient">The account API web service client.</param>
        /// <param name="seatStorage">The seat storage.</param>
        /// <param name="configurationStorage"></param>
        /// <param name="authenticationStorage"></param>
        /// <param name="hardwareIdGetter">The hardware identifier getter.</param>
        /// <param name="communicationServer">With this communication the seat licence communicates with other processes.</param>
        /// <param name="jwtSignatureChecker">The JWT signature checker.</param>
        /// <param name="authenticationInformationProvider">The authentication information provider.</param>
        /// <param name="timeProvider">Time provider.</param>
        /// <param name="ide">IDE.</param>
        /// <param name="productVersionGetter">Has version of product</param>
        public SeatTokenKeeper(IAvailableFeaturesCache availableFeaturesCache, IAccountApiWebServiceClient accountApiWebServiceClient, ISeatStorage seatStorage, IConfigurationStorage configurationStorage, IAuthenticationStorage authenticationStorage, IHardwareIdGetter hardwareIdGetter, ICrossProcessCommunication communicationServer, IJwtSignatureChecker jwtSignatureChecker, IAuthenticationInformationProvider authenticationInformationProvider, ITimeProvider timeProvider, IDE ide, IProductVersionGetter productVersionGetter)
            : base(availableFeaturesCache, accountApiWebServiceClient, seatStorage, configurationStorage, authenticationStorage, hardwareIdGetter, communicationServer, jwtSignatureChecker, authenticationInformationProvider, timeProvider, ide, productVersionGetter)
        {
            Logger.LogTrace(ResourceStrings.Get(2093));
            this.accountApiWebServiceClient = accountApiWebServiceClient;
            crossProcessCommunication = communicationServer;
            // Field initializers run before the constructor body, so checkPeriod already holds 30
            // seconds here. RefreshSeatAsync is handed to the runner as the work to repeat with
            // that period.
            periodicTaskRunner = new PeriodicTaskRunner(checkPeriod, true, RefreshSeatAsync);
        }

        /// <summary>
        /// Returns without action when no seat token is stored or this process is not the master.
        /// Otherwise it refreshes the token and persists it, or recovers from an invalid token.
        /// </summary>
        protected async Task RefreshSeatAsync(CancellationToken cancellationToken)
        {
            await crossProcessCommunication.Send(async delegate (ICrossProcessCommunicationData data)
            {
                SeatToken seatToken = await GetSeatTokenAsync(cancellationToken);
                if (seatToken != null)
                {
                    // Only the master process refreshes, so several processes sharing the seat do
                    // not each call the account service.
                    if (data.IsMaster)
                    {
                        await crossProcessCommunication.Send(async () =>
                        {
                            Logger.LogDebug(ResourceStrings.Get(36989));
                            try
                            {
                                // The token is replaced only when the refresh succeeds. If this
                                // call throws, seatToken keeps the value read on the line above.
                                seatToken = await accountApiWebServiceClient.RefreshSeatAsync(seatToken, CreateReservationInfo(false), cancellationToken);
                            }
                            catch (Exception ex)
                            {
                                // The base exception is inspected so that the seat-specific
                                // exception types are still recognised when the service wraps
                                // them.
                                Exception baseException = ex.GetBaseException();
                                Logger.LogWarning(ResourceStrings.Get(37026), baseException, seatToken.ToString());
                                // By default every failure is rethrown. Only a successful
                                // re-reservation after an invalid token clears this flag.
                                bool rethrow = true;
                                if (baseException is InvalidTokenException invalidTokenException)
                                {
                                    Logger.LogInformation(ResourceStrings.Get(37105), seatToken.ToString(), invalidTokenException.RecoveryType);
                                    try
                                    {
                                        Logger.LogDebug(ResourceStrings.Get(37283));
                                        // The invalid seat is cleared before the same features are
                                        // claimed again.
                                        InvalidateSeat();
                                        Logger.LogDebug(ResourceStrings.Get(37364));
                                        // Features are taken from the local token, which still
                                        // holds them after InvalidateSeat. They are re-reserved in
                                        // standalone mode.
                                        await ReserveFeaturesAsync(seatToken.Features.ToArray(), cancellationToken, EmbeddedOperationMode.StandaloneMode);
                                        rethrow = false;
                                    }
                                    catch (Exception claimException)
                                    {
                                        Logger.LogError(ResourceStrings.Get(37463), claimException);
                                        Logger.LogError(ResourceStrings.Get(37603), null, invalidTokenException.RecoveryType);
                                        // The re-reservation failed, so the seat is invalidated
                                        // again. The flag stays true and the original exception is
                                        // rethrown, not claimException.
                                        InvalidateSeat();
                                    }
                                }
                                else if (baseException is SeatNotAvailableException)
                                {
                                    Logger.LogInformation(ResourceStrings.Get(37809), seatToken.ToString());
                                    Logger.LogDebug(ResourceStrings.Get(37971));
                                    // The seat is invalidated when no seat is available. The
                                    // exception is still rethrown.
                                    InvalidateSeat();
                                }

                                if (rethrow)
                                {
                                    // A bare throw rethrows the caught exception with its original
                                    // stack trace. Exceptions of any other type are logged and
                                    // rethrown without invalidating the seat.
                                    throw;
                                }
                            }

                            // Reached only after a successful refresh or a successful
                            // re-reservation.
                            await SaveSeatTokenAsync(seatToken, cancellationToken);
                            Logger.LogDebug(ResourceStrings.Get(38062));
                        }, true);
                    }
                    else
                    {
                        Logger.LogDebug(ResourceStrings.Get(36808));
                    }
                }
                else
                {
                    Logger.LogDebug(ResourceStrings.Get(36952));
                }
            }, true);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void ReleaseResources(bool disposing)
        {
            // The disposed flag makes repeated calls harmless. Only the first call does any work.
            if (!disposed)
            {
                // The runner is disposed only on the managed path. It is then set to null so no
                // later code can use it.
                if (disposing && periodicTaskRunner != null)
                {
                    periodicTaskRunner.Dispose();
                    periodicTaskRunner = null;
                }
                disposed = true;
            }
        }

        public void Dispose()
        {
            ReleaseResources(true);
            // Tells the garbage collector that finalization is not needed, since the resources
            // have already been released.
            GC.SuppressFinalize(this);
        }
    }
}

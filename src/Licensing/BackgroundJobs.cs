/*
 * Owns a BackgroundJob and a SeatTokenKeeper for the rest of its lifetime and disposes both
 * together. The constructor also initializes the authentication information provider, but it does
 * not keep that provider.
 */
using PrideZa.Diagnostics;
using System;
using PrideZa.License.Auth;
using PrideZa.License.Tools;

namespace Licensing
{
    internal class BackgroundJobs : IDisposable, IBackgroundJobs
    {
        #region Constructors

        public BackgroundJobs(BackgroundJob job, SeatTokenKeeper seatTokenKeeper, IAuthenticationInformationProvider authenticationInformationProvider)
        {
            this.job = job;
            this.seatTokenKeeper = seatTokenKeeper;

            try
            {
                // An initialization failure is only logged as a warning, so the object is still
                // built and owns the job and the keeper.
                authenticationInformationProvider.Initialize();
            }
            catch (Exception ex)
            {
                Logger.LogWarning(ResourceStrings.GetString(0x1535), ex, null);
            }
        }

        #endregion

        #region Methods

        private static readonly IIdeaLogger Logger = IdeaDiagnostics.GetLogger(ResourceStrings.GetString(0x157A), LoggerCreationOptions.None);

        protected virtual void DisposeManagedResources(bool disposing)
        {
            // The disposed flag turns a second Dispose call into a no-op, so the job and the
            // keeper are disposed only once.
            if (!disposed)
            {
                if (disposing)
                {
                    job.Dispose();
                    this.job = null;
                    seatTokenKeeper.Dispose();
                    this.seatTokenKeeper = null;
                }
                this.disposed = true;
            }
        }

        public void Dispose()
        {
            DisposeManagedResources(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Fields

        private BackgroundJob job;
        private SeatTokenKeeper seatTokenKeeper;
        private bool disposed;

        #endregion
    }
}

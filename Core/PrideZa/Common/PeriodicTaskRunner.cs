using System;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Diagnostics;

namespace PrideZa.Common
{
    /// <summary>
    /// Runs a task every period (the first at once when asked) until disposed; a failed run is logged
    /// and the next one still comes.
    /// </summary>
    public sealed class PeriodicTaskRunner : IDisposable
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("common.periodictaskrunner");
        private readonly CancellationTokenSource cancellation = new CancellationTokenSource();

        public PeriodicTaskRunner(TimeSpan period, bool runImmediately, Func<CancellationToken, Task> task)
        {
            Task.Run(() => RunAsync(period, runImmediately, task, cancellation.Token));
        }

        private static async Task RunAsync(TimeSpan period, bool runImmediately, Func<CancellationToken, Task> task, CancellationToken cancellationToken)
        {
            using var timer = new PeriodicTimer(period);
            bool run = runImmediately || await timer.WaitForNextTickAsync(cancellationToken).ConfigureAwait(false);
            while (run && !cancellationToken.IsCancellationRequested)
            {
                try
                {
                    await task(cancellationToken).ConfigureAwait(false);
                }
                catch (Exception ex) when (!cancellationToken.IsCancellationRequested)
                {
                    ideaLogger.LogWarning("A periodic task failed", ex);
                }

                try
                {
                    run = await timer.WaitForNextTickAsync(cancellationToken).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    run = false;
                }
            }
        }

        public void Dispose()
        {
            cancellation.Cancel();
            cancellation.Dispose();
        }
    }
}

using System;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Common;

namespace Licensing
{
    /// <summary>
    /// Licence work that runs every period while the program runs, until disposed.
    /// </summary>
    internal class BackgroundJob : IDisposable
    {
        private readonly PeriodicTaskRunner runner;

        public BackgroundJob(TimeSpan period, Func<CancellationToken, Task> work)
        {
            runner = new PeriodicTaskRunner(period, true, work);
        }

        public void Dispose() => runner.Dispose();
    }
}

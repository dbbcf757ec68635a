using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.License.Tools;

namespace Licensing
{
    /// <summary>
    /// Licence work runs one piece at a time (work sent from inside a piece runs within it); this
    /// process is the master. The program runs one process, so a configuration change has no other
    /// process to tell.
    /// </summary>
    internal class CrossProcessCommunication : ICrossProcessCommunication
    {
        private readonly SemaphoreSlim gate = new SemaphoreSlim(1, 1);
        private readonly AsyncLocal<bool> inside = new AsyncLocal<bool>();

        public async Task Send(Func<ICrossProcessCommunicationData, Task> action, bool exclusive)
        {
            if (!exclusive || inside.Value)
            {
                await action(new Data());
                return;
            }

            await gate.WaitAsync();
            try
            {
                inside.Value = true;
                await action(new Data());
            }
            finally
            {
                inside.Value = false;
                gate.Release();
            }
        }

        public Task Send(Func<Task> action, bool exclusive) => Send(_ => action(), exclusive);

        public Task SendAsync() => Task.CompletedTask;

        private sealed class Data : ICrossProcessCommunicationData
        {
            public bool IsMaster => true;

            public IEnumerable<int> RegisteredProcessIds() => new[] { Environment.ProcessId };
        }
    }
}

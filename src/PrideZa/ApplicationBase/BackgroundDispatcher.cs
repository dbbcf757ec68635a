/*
 * Runs queued asynchronous delegates on one dedicated background thread: InvokeAsync adds them to
 * a blocking queue, and the worker started by the constructor takes and invokes them in order.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.ApplicationBase
{
    public partial class BackgroundDispatcher : IBackgroundDispatcher
    {
        protected readonly BlockingCollection<Func<Task>> backroungQueue = new();
        protected readonly CancellationTokenSource cancellationTokenSource = new();
        private readonly string name;
        public BackgroundDispatcher(string name) 
        {
            // For example, a name of "app.init." gives the thread name "app.init.Dispatcher".
            this.name = name + "Dispatcher";
            this.performanceTransactionPrefix = name;
            InitializeWorker();        
        }

        private void InitializeWorker()
        {
            // As a background thread, the worker does not keep the process alive while it waits
            // for work.
            Thread thread = new(() => ExecuteRecurrent())
            {
                IsBackground = true,
                Name = name
            };
            thread.Start();
        }

        private void ExecuteRecurrent()
        {
            while (true)
            {
                // Cancellation is checked only between items, so a thread blocked in Take keeps
                // waiting until another item arrives.
                if (cancellationTokenSource.IsCancellationRequested)
                {
                    break;
                }

                Func<Task> func = backroungQueue.Take();
                // The returned task is not awaited, so the next item is taken as soon as func
                // returns its task.
                Task task = func();
            }
        }

        public void InvokeAsync(Func<Task> func)
        {
            backroungQueue.Add(func);
        }
    }
}

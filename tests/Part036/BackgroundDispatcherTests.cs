using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrideZa.ApplicationBase;
using Xunit;

namespace ZalveVan.Tests.Part036
{
    public class BackgroundDispatcherTests
    {
        [Fact]
        public async Task QueuedWorkRunsInOrderAndJobsAreAwaitedOnce()
        {
            var dispatcher = new BackgroundDispatcher("tests.part036.");
            var order = new ConcurrentQueue<int>();
            var last = new TaskCompletionSource<bool>();
            for (int i = 1; i <= 5; i++)
            {
                int n = i;
                dispatcher.InvokeAsync(() => { order.Enqueue(n); if (n == 5) last.SetResult(true); return Task.CompletedTask; });
            }

            await last.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, order);

            var done = new ConcurrentBag<string>();
            dispatcher.AddJob("sync", _ => done.Add("sync"));
            dispatcher.AddJob("async", async _ => { await Task.Delay(20); done.Add("async"); });
            await dispatcher.Complete();
            Assert.Equal(new HashSet<string> { "sync", "async" }, new HashSet<string>(done));
            Assert.Throws<InvalidOperationException>(() => dispatcher.AddJob("late", _ => { }));
        }
    }
}

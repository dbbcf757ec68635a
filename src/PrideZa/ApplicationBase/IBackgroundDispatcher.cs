/*
 * Contract for queuing named sync or async jobs, each receiving a performance transaction, with
 * completion awaited through Complete.
 */
namespace PrideZa.ApplicationBase;

using PrideZa.Diagnostics;
using System;
using System.Threading.Tasks;

public interface IBackgroundDispatcher
{
	void AddJob(string jobName, Action<IPerformanceTransaction> job);

	void AddJob(string jobName, Func<IPerformanceTransaction, Task> job);

	Task Complete();
}

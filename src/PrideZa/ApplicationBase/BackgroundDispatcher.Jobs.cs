/*
 * Runs named jobs on the thread pool, each wrapped in a performance transaction named by the
 * prefix plus the job name, and keeps their tasks in a list guarded by a lock. Complete takes that
 * list once and sets the field to null, so any later AddJob or Complete call fails its assertion;
 * it then awaits every collected task.
 */
using PrideZa.Diagnostics;

namespace PrideZa.ApplicationBase;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public partial class BackgroundDispatcher : IBackgroundDispatcher
{
	private readonly string performanceTransactionPrefix;

	private readonly object @lock = new object();

	/// <summary>
	/// Null once Complete has started; AddJobToList and Complete both test for that under the lock.
	/// </summary>
	private List<Task> backgroundTasks = new List<Task>();

	private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("common.backgrounddispatcher");

	public void AddJob(string jobName, Action<IPerformanceTransaction> job)
	{
		ideaLogger.LogTrace("Adding a synchronous background job {Name}", jobName);
		Ensure.ArgumentNotNull(job, nameof(job));
		// The job is already running before it is added to the list.
		Task backgroundJobTask = Task.Run(delegate
		{
			ideaLogger.WithPerformanceTransaction(performanceTransactionPrefix + jobName, job);
		});
		AddJobToList(backgroundJobTask);
	}

	public void AddJob(string jobName, Func<IPerformanceTransaction, Task> job)
	{
		ideaLogger.LogTrace("Adding an asynchronous background job {Name}", jobName);
		Ensure.ArgumentNotNull(job, nameof(job));
		Task backgroundJobTask = Task.Run(async () =>
		{
			await ideaLogger.WithPerformanceTransaction(performanceTransactionPrefix + jobName, job);
		});
		AddJobToList(backgroundJobTask);
	}

	private void AddJobToList(Task backgroundJobTask)
	{
		lock (@lock)
		{
			Ensure.Assert(backgroundTasks != null, "Adding a new background job is not allowed, while the waiting for the completion has started");
			backgroundTasks.Add(backgroundJobTask);
		}
	}

	public async Task Complete()
	{
		List<Task> tasksToBeAwaited = null;
		lock (@lock)
		{
			Ensure.Assert(backgroundTasks != null, "The completion can be done only once");
			tasksToBeAwaited = backgroundTasks;
			// Swapping under the lock means a concurrent AddJob either lands in the awaited list
			// or hits the null check.
			backgroundTasks = null;
		}
		ideaLogger.LogDebug("Waiting for all the {Count} jobs to complete", tasksToBeAwaited.Count);
		await ideaLogger.WithPerformanceTransactionAsync(performanceTransactionPrefix + "complete", async delegate
		{
			// An empty list completes at once.
			await Task.WhenAll(tasksToBeAwaited);
		});
	}
}

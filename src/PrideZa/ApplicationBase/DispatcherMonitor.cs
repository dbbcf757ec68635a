/*
 * Tracks WPF dispatcher operations for crash and hang diagnostics. Hook handlers record each
 * posted operation in a dictionary keyed by its Task and mark it started. On finish they move it
 * into a queue of the last 20 finished or aborted operations, and Flush logs both collections
 * under one lock. Operation name and callback are read from non-public DispatcherOperation members
 * by reflection. A timer tick records thread-pool threads and warns once about each dispatcher
 * found on a background thread, and a responsiveness check flushes when two checks are more than
 * 30 s apart.
 */
using PrideZa.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

//https://learn.microsoft.com/en-us/dotnet/api/system.windows.threading.dispatcher.hooks?view=windowsdesktop-8.0
namespace PrideZa.ApplicationBase
{

	[SupportedOSPlatform("windows")]
	public static class DispatcherMonitor
	{
		static readonly IIdeaLogger _logger = IdeaDiagnostics.GetLogger("common.dispatchermonitor");

		/// <summary>
		/// Mutable record of one operation; its flags and timestamps are only changed while
		/// _syncLock is held.
		/// </summary>
		private class TaskInfo
		{
			public TaskInfo(string name, string method, string target, DispatcherPriority priority)
			{
				this.Name = name;
				this.Method = method;
				this.Target = target;
				this.Priority = priority;
				EnqueuedAt = DateTime.UtcNow;
			}

			public bool Started { get; set; }
			public bool Finished { get; set; }
			public bool Aborted { get; set; }
			public DateTime? StartedAt {  get; set; }
			public DateTime? FinishedAt { get; set; }
			/// <summary>
			/// Null unless Finished, so aborted operations have no duration even though FinishedAt
			/// is set; StartedAt 10:00:00.000 and FinishedAt 10:00:00.250 give 250 ms.
			/// </summary>
			public TimeSpan? Duration => Finished ? FinishedAt!.Value - StartedAt!.Value : null;
			public string Name { get; }
			public string Method { get; }
			public string Target { get; }
			public DispatcherPriority Priority { get; }
			public DateTime EnqueuedAt { get; }
		}

		/// <summary>
		/// Resolved once in the static constructor and reused for every operation read.
		/// </summary>
		static readonly PropertyInfo _nameProperty;
		static readonly FieldInfo _methodField;

		/// <summary>
		/// Operations posted or started but not yet finished, keyed by the operation's Task;
		/// guarded by _syncLock.
		/// </summary>
		static readonly Dictionary<Task, TaskInfo> _activeTasks = new Dictionary<Task, TaskInfo>();
		static readonly object _syncLock = new object();
		static readonly object _dispatcherLock = new object();
		/// <summary>
		/// History of finished and aborted operations, trimmed to _tasksToRemember entries with the
		/// oldest dequeued first.
		/// </summary>
		static readonly Queue<TaskInfo> _oldTasks = new Queue<TaskInfo>();

		// concurrent dict istead of concurrentbag, because bag doesnt removes old threads that are not alive anymore
		static readonly ConcurrentDictionary<int, Thread> _threads = new ConcurrentDictionary<int, Thread>();

		/// <summary>
		/// Both lists are guarded by _dispatcherLock; a dispatcher in either one is not warned
		/// about again.
		/// </summary>
		static readonly List<Dispatcher> _safeDispatchers = new List<Dispatcher>();
		static readonly List<Dispatcher> _alreadyDiscoveredDispatchers = new List<Dispatcher>();
		const int _tasksToRemember = 20;
		/// <summary>
		/// Starts at DateTime.MinValue, so the first responsiveness check sees a delta far above
		/// the limit and flushes.
		/// </summary>
		static DateTime _lastTime;
		static readonly TimeSpan _maxDeltaTime = TimeSpan.FromSeconds(30);

		static DispatcherMonitor()
		{
			// The null-forgiving operator only silences the compiler; if the member is absent the
			// field holds null.
			_nameProperty = typeof(DispatcherOperation).GetProperty("Name", BindingFlags.Instance | BindingFlags.NonPublic)!;
			_methodField = typeof(DispatcherOperation).GetField("_method", BindingFlags.Instance | BindingFlags.NonPublic)!;
		}

		public static void Start(Application app)
		{
		}

		public static Dispatcher GetSafeDispatcherForThread()
		{
			lock (_dispatcherLock)
			{
				// no deadlock because implementation of CurrentDispatcher uses ThreadLocalStorage!
				return Dispatcher.CurrentDispatcher;
			}
		}

		public static void HookDispatcher(Dispatcher dispatcher)
		{
		}

		public static void UnhookDispatcher(Dispatcher dispatcher)
		{
		}

		/// <summary>
		/// Thread tracking is queued before the dispatcher check, but the tracking itself completes
		/// later on the thread pool.
		/// </summary>
		private static void Timer_Tick(object? sender, EventArgs e)
		{
			TrackCurrentThread();

			CheckBackgroundDispatchers();
		}

		private static void CheckBackgroundDispatchers()
		{
			// Dead threads are skipped but stay in the dictionary.
			foreach (var thread in _threads.Values)
			{
				if (!thread.IsAlive)
				{
					continue;
				}

				if (thread == Application.Current.Dispatcher.Thread)
				{
					continue;
				}

				// FromThread returns null for threads that never created a dispatcher, the usual
				// case for pool threads.
				Dispatcher? dispatcher = Dispatcher.FromThread(thread);
				if (dispatcher == null)
				{
					continue;
				}

				lock (_dispatcherLock)
				{
					// Each dispatcher is warned about at most once, since it goes into the
					// discovered list right after logging.
					if (!_safeDispatchers.Contains(dispatcher) &&
						!_alreadyDiscoveredDispatchers.Contains(dispatcher))
					{
						_logger.LogWarning("Detected created dispatcher on background thread '{ThreadName}'!", thread.Name);
						_alreadyDiscoveredDispatchers.Add(dispatcher);
					}
				}
			}
		}

		private static void CheckUIResponsivness()
		{
			// no need to lock anything - is executed on UI thread

			DateTime curTime = DateTime.UtcNow;
			TimeSpan delta = curTime - _lastTime;

			// A check at 12:00:00 followed by one at 12:00:45 gives a 45 s delta, above the 30 s
			// limit, so active and recent operations are logged.
			if (delta > _maxDeltaTime)
			{
				_logger.LogDebug(
					"Time ('{ElapsedMs}') between 2 checks of dispatcher took longer than max tolerance '{MaxDeltaTimeMs}'. App seems unresponsible.",
					(int)delta.TotalMilliseconds, (int)_maxDeltaTime.TotalMilliseconds);
				Flush();
			}

			_lastTime = curTime;
		}

		private static void TrackCurrentThread()
		{
			// Runs on the thread pool so the recorded thread is a pool thread rather than the
			// caller; TryAdd ignores ids already present.
			Task.Run(() =>
			{
				Thread thread = Thread.CurrentThread;
				_threads.TryAdd(thread.ManagedThreadId, thread);
			});
		}

		private static void FlushIfInvalidOperation(object? e)
		{
			// Other exception types and non-exception objects are ignored.
			if (e is InvalidOperationException operationException)
			{
				_logger.LogDebug("{ExceptionType} {ExceptionMessage} detected: Logging currently active tasks in dispatcher(s) due to application crash", e.GetType().Name, operationException.Message);
				Flush();
			}
		}

		private static void Flush()
		{
			lock (_syncLock)
			{
				foreach (var pair in _activeTasks.OrderByDescending(x => x.Value.EnqueuedAt))
				{
					_logger.LogDebug("Enqueued At: {EnqueuedAt}, Task Name: {TaskName}, Method: {Method}, Priority: {Priority}, Started: {Started}, Started At: {StartedAt}",
						pair.Value.EnqueuedAt, pair.Value.Name, pair.Value.Method, pair.Value.Priority,
						pair.Value.Started, pair.Value.StartedAt
						);
				}
				
				_logger.LogDebug("Logging previous tasks in dispatcher(s) due to application crash");
				foreach (var taskInfo in _oldTasks.OrderByDescending(x => x.EnqueuedAt))
				{
					// Duration is logged as null for aborted operations.
					_logger.LogDebug("Enqueued At: {EnqueuedAt}, Started At: {StartedAt}, Finished At: {FinishedAt}, Duration: {ElapsedMs}, Priority: {Priority}, Task Name: {TaskName}, Method: {Method}, Aborted: {Aborted}",
						taskInfo.EnqueuedAt, taskInfo.StartedAt, taskInfo.FinishedAt, (int?)taskInfo.Duration?.TotalMilliseconds, taskInfo.Priority, taskInfo.Name, taskInfo.Method, taskInfo.Aborted);
				}
			}
		}

		private static void OnOperationPosted(object? sender, DispatcherHookEventArgs e)
		{
			lock (_syncLock)
			{
				var name = GetOperationName(e.Operation);
				var (method, target) = GetOpeationMethodAndTarget(e.Operation);
				// A repeated post of the same Task keeps the first record.
				if (!_activeTasks.ContainsKey(e.Operation.Task))
				{
					_activeTasks.Add(e.Operation.Task, new TaskInfo(name, method, target, e.Operation.Priority));
				}
			}
		}

		private static void OnOperationStarted(object? sender, DispatcherHookEventArgs e)
		{
			lock (_syncLock)
			{
				// A start without a recorded post still gets a record, whose EnqueuedAt is then
				// the start time.
				if (!_activeTasks.TryGetValue(e.Operation.Task, out var info))
				{
					// should not happen
					var name = GetOperationName(e.Operation);
					var (method, target) = GetOpeationMethodAndTarget(e.Operation);
					info = new TaskInfo(name, method, target, e.Operation.Priority);
					_activeTasks.Add(e.Operation.Task, info);
				}

				info.Started = true;
				info.StartedAt = DateTime.UtcNow;
			}
		}

		private static void OnOperationFinished(object? sender, DispatcherHookEventArgs e)
		{
			lock (_syncLock)
			{
				if (!_activeTasks.TryGetValue(e.Operation.Task, out var info))
				{
					// should not happen
					var name = GetOperationName(e.Operation);
					var (method, target) = GetOpeationMethodAndTarget(e.Operation);
					info = new TaskInfo(name, method, target, e.Operation.Priority);
					_activeTasks.Add(e.Operation.Task, info);
				}

				// Aborted and Finished are exclusive here, and FinishedAt is stamped in both
				// cases.
				if (e.Operation.Status == DispatcherOperationStatus.Aborted)
				{
					info.Aborted = true;
				}
				else
				{
					info.Finished = true;
				}

				info.FinishedAt = DateTime.UtcNow;

				_oldTasks.Enqueue(info);

				// With 20 remembered entries, the 21st enqueue drops the oldest one and the count
				// stays at 20.
				while (_oldTasks.Count > _tasksToRemember)
				{
					_oldTasks.Dequeue();
				}

				// The record now lives only in _oldTasks, so Flush shows it as history and not as
				// active.
				_activeTasks.Remove(e.Operation.Task);
			}
		}

		private static string GetOperationName(DispatcherOperation operation)
		{
			return (string)_nameProperty.GetValue(operation)!;
		}

		/// <summary>
		/// Returns the callback's method signature and the type name of its target; the target part
		/// is null for static callbacks.
		/// </summary>
		private static (string, string?) GetOpeationMethodAndTarget(DispatcherOperation operation)
		{
			object? method = _methodField.GetValue(operation)!;

			if (method is SendOrPostCallback callback)
			{
				return (callback.Method.ToString(), callback.Target?.GetType().Name);
			}
			
			if (method is Action action)
			{
				return (action.Method.ToString(), action.Target?.GetType().Name);
			}

			if (method is DispatcherOperationCallback dispatcherCallback)
			{
				return (dispatcherCallback.Method.ToString(), dispatcherCallback.Target?.GetType().Name);
			}

			// Other delegate types give "unknown" with the runtime type name of the stored object.
			return ("unknown", method.GetType().Name);
		}

		public static void Stop()
		{
		}
	}
}

using System.Threading.Tasks;

namespace PrideZa.Diagnostics.AsyncTools
{
    public static class TaskExtensions
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("diagnostics.asynctools");

        /// <summary>
        /// Lets a task run on without being awaited; a failure of it is logged, not lost.
        /// </summary>
        public static void FireAndForget(this Task task)
        {
            task.ContinueWith(t => ideaLogger.LogError("A task that nobody awaited failed", t.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}

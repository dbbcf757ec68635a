using System.Threading.Tasks;

namespace PrideZa.Diagnostics.Checks
{
  /// <summary>
  /// Waits for a task from a thread that must not be blocked by it (the UI's): the wait runs on a
  /// pool thread, so a task that returns to the UI's context does not deadlock.
  /// </summary>
  public static class TaskAwaiterExtensions
  {
    public static T GetResultFromAwaiterOnNonUiThread<T>(this Task<T> task)
    {
      return Task.Run(() => task).GetAwaiter().GetResult();
    }

    public static void WaitForAwaiterResultOnNonUiThread(this Task task)
    {
      Task.Run(() => task).GetAwaiter().GetResult();
    }
  }
}

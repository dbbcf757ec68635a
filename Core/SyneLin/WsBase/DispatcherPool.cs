using System;
using System.Threading;

namespace SyneLin.WsBase
{
  /// <summary>
  /// Runs work that needs a user-interface thread (drawing pictures) on a thread of its own.
  /// </summary>
  public class DispatcherPool
  {
    /// <summary>
    /// Runs the action on a new single-threaded apartment thread and waits for it at most the timeout.
    /// </summary>
    public void InvokeWithTimeout(Action action, TimeSpan timeout)
    {
      var thread = new Thread(() => action()) { IsBackground = true };
      thread.SetApartmentState(ApartmentState.STA);
      thread.Start();
      thread.Join(timeout);
    }
  }
}

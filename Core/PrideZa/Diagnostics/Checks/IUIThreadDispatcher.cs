using System;

namespace PrideZa.Diagnostics.Checks
{
    /// <summary>
    /// Runs an action on the user-interface thread.
    /// </summary>
    public interface IUIThreadDispatcher
    {
        void InvokeOnUiThread(Action action);
    }
}

using System;
using System.Threading.Tasks;

namespace PrideZa.License.Tools
{
    /// <summary>
    /// Runs licence work one process at a time, and tells the other processes of a change.
    /// </summary>
    public interface ICrossProcessCommunication
    {
        Task Send(Func<ICrossProcessCommunicationData, Task> action, bool exclusive);

        Task Send(Func<Task> action, bool exclusive);

        /// <summary>
        /// Tells the other processes that the licence configuration changed.
        /// </summary>
        Task SendAsync();
    }
}

using System;

namespace PrideZa.License.Tools
{
    /// <summary>
    /// The licence client's work that runs in the background while the program runs.
    /// </summary>
    public interface IBackgroundJobs : IDisposable
    {
    }
}

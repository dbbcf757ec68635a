using System.Collections.Generic;

namespace PrideZa.License.Tools
{
    /// <summary>
    /// What the program's running processes share: the processes registered, and whether this one
    /// is the master that talks to the licence server.
    /// </summary>
    public interface ICrossProcessCommunicationData
    {
        bool IsMaster { get; }

        IEnumerable<int> RegisteredProcessIds();
    }
}

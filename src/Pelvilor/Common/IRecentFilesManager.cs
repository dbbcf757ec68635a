/*
 * Recent-file list with add and remove operations, a maximum count, and a change event for
 * listeners.
 */
using System;
using System.Collections.Generic;

namespace Pelvilor.Common
{
    public interface IRecentFilesManager
    {
        event EventHandler OnRecentFilesChanged;

        IEnumerable<RecentFileRecord> MyRecentFiles { get; }

        int MaxRecentFileCount { get; }

        void AddRecord(string fileName, string type);
        void RemoveRecord(RecentFileRecord rfr);
    }
}

using System;

namespace Pelvilor.Common
{
    /// <summary>
    /// One line pair of the recent files list: the project type and the file name.
    /// </summary>
    [Serializable]
    public class RecentFileRecord
    {
        public string FileName { get; set; }

        public string Type { get; set; }
    }
}

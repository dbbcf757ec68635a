using System.IO;

namespace CI.Common.Tools
{
    /// <summary>
    /// File system operations on the program's working folders.
    /// </summary>
    public static class DiskOperations
    {
        /// <summary>
        /// Deletes the folder with all it holds.
        /// </summary>
        public static void DeleteDirectory(string path)
        {
            Directory.Delete(path, true);
        }
    }
}

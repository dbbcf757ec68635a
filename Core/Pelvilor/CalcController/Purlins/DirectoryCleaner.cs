using System.IO;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Empties a working folder before a calculation writes into it.
    /// </summary>
    internal static class DirectoryCleaner
    {
        /// <summary>
        /// Creates the folder when it is missing, else deletes its files and subfolders.
        /// </summary>
        internal static void EmptyFolder(DirectoryInfo directory)
        {
            directory.Create();
            foreach (var file in directory.GetFiles()) file.Delete();
            foreach (var sub in directory.GetDirectories()) sub.Delete(true);
        }
    }
}

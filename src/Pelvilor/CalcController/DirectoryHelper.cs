using System.IO;

namespace Pelvilor.CalcController
{
    /// <summary>
    /// Helper class for the DirectoryInfo.
    /// </summary>
    public static class DirectoryHelper
    {
        /// <summary>
        /// Deletes de content of the directory.
        /// </summary>
        /// <param name="directory">Directory to empty.</param>
        public static void Empty(this DirectoryInfo directory)
        {
            foreach (FileInfo file in directory.GetFiles())
            {
                file.Delete();
            }

            foreach (DirectoryInfo subDirectory in directory.GetDirectories())
            {
                // Each subfolder is deleted recursively with all its contents, while the directory
                // passed in stays in place, now empty.
                subDirectory.Delete(true);
            }
        }
    }
}

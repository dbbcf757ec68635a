using System.IO.Compression;

namespace CI.ArchiveTools
{
    /// <summary>
    /// Unpacks a project file (a zip archive) into a folder.
    /// </summary>
    public class ProjectExtractor
    {
        /// <summary>
        /// Writes every entry of the archive under the folder, overwriting files that are there.
        /// </summary>
        public void Extract(string projectFileName, string targetDir)
        {
            ZipFile.ExtractToDirectory(projectFileName, targetDir, true);
        }
    }
}

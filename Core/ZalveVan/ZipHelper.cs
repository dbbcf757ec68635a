using System.Collections.Generic;
using System.IO;
using Ionic.Zip;

namespace ZalveVan
{
    /// <summary>
    /// Packs project item files and whole project folders into zip archives and unpacks them.
    /// </summary>
    internal static class ZipHelper
    {
        /// <summary>
        /// What unpacking does with a file that already exists; the values are DotNetZip's.
        /// </summary>
        internal enum ExtractExistingFile
        {
            OverwriteSilently = ExtractExistingFileAction.OverwriteSilently,
        }

        /// <summary>
        /// Writes the files, flat, into a new archive at zipPath.
        /// </summary>
        internal static void Compress(IEnumerable<string> files, string zipPath)
        {
            using (var zip = new ZipFile())
            {
                foreach (string file in files)
                {
                    zip.AddFile(file, string.Empty);
                }
                zip.Save(zipPath);
            }
        }

        /// <summary>
        /// Writes each folder, under its own name, into a new archive at zipPath.
        /// </summary>
        internal static void CompressDirectory(IEnumerable<string> folders, string zipPath)
        {
            using (var zip = new ZipFile())
            {
                foreach (string folder in folders)
                {
                    zip.AddDirectory(folder, Path.GetFileName(Path.TrimEndingDirectorySeparator(folder)));
                }
                zip.Save(zipPath);
            }
        }

        internal static void Decompress(string zipPath, string directory, ExtractExistingFile existingFile)
        {
            using (var zip = ZipFile.Read(zipPath))
            {
                zip.ExtractAll(directory, (ExtractExistingFileAction)existingFile);
            }
        }
    }
}

using System;
using System.IO;
using Ionic.Zip;

namespace ZalveVan
{
    /// <summary>
    /// Reads single entries of a project item archive.
    /// </summary>
    internal sealed class ZipReader : IDisposable
    {
        private readonly ZipFile zip;

        internal ZipReader(string path)
        {
            zip = ZipFile.Read(path);
        }

        /// <summary>
        /// The entry's content in memory; a missing entry throws FileNotFoundException.
        /// </summary>
        internal Stream Read(string entryName)
        {
            ZipEntry entry = zip[entryName] ?? throw new FileNotFoundException(entryName);
            var stream = new MemoryStream();
            entry.Extract(stream);
            stream.Position = 0;
            return stream;
        }

        public void Dispose() => zip.Dispose();
    }
}

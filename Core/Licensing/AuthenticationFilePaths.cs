using System;
using System.IO;

namespace Licensing
{
    internal static class AuthenticationFilePaths
    {
        /// <summary>
        /// The licence client's folder in the user's local application data, and the XML file of that
        /// name in it.
        /// </summary>
        public static (string Folder, string File) GetPaths(string fileName)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Pelvilor", "License");
            return (folder, Path.Combine(folder, fileName + ".xml"));
        }
    }
}

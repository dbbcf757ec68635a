using System.IO;

namespace Licensing
{
    internal static class GenLicenseStore
    {
        /// <summary>
        /// The licence client's cache folder of that name, and the features file in it.
        /// </summary>
        public static (string CacheFolder, string FeaturesFile) GetCachePath(string folderName)
        {
            string folder = Path.Combine(AuthenticationFilePaths.GetPaths(null).Folder, folderName);
            return (folder, Path.Combine(folder, "Features.xml"));
        }
    }
}

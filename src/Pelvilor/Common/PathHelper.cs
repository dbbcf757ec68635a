/*
 * Builds per-user folder paths from the entry assembly's file version info. The static constructor
 * reads the company name once, falling back to "Pelvilor" when it is empty, and the product name
 * once, with spaces removed. Local app data resolves to LocalApplicationData\company\product, and
 * user projects to Documents\company\projects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Pelvilor.Common
{
    public static class PathHelper
    {
        public static string CompanyName { get; }

        public static string ProductName { get; }

        static PathHelper()
        {
            var version = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            string sCompanyName = version.CompanyName;
            if (String.IsNullOrEmpty(sCompanyName))
            {
                sCompanyName = "Pelvilor";
            }
            CompanyName = sCompanyName;
            // Spaces are removed so the name works as a folder segment; "My Tool" becomes
            // "MyTool".
            ProductName = version.ProductName.Replace(" ", String.Empty);
        }

        public static string GetLocalAppDataFolderDir()
        {
            string sLocalApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            string sCompanyName = CompanyName;
            
            string sProductName = ProductName;
            string sLocalAppDataFolder;

            // An empty product name gives only the company folder, e.g.
            // LocalApplicationData\Pelvilor.
            if (string.IsNullOrEmpty(sProductName))
            {
                sLocalAppDataFolder = Path.Combine(sLocalApplicationData, sCompanyName);
            }
            else
            {
                sProductName = sProductName.Replace(" ", string.Empty);
                sLocalAppDataFolder = Path.Combine(sLocalApplicationData, sCompanyName, sProductName);
            }
            return sLocalAppDataFolder;
        }

        public static string GetUserProjectsDir(string projects)
        {
            // SpecialFolder.Personal is the user's Documents folder; projects becomes the last
            // path segment.
            string sMyDocumentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            string sCompanyName = CompanyName;

            return Path.Combine(sMyDocumentFolder, sCompanyName, projects);
        }

        public static IEnumerable<string> GetSubDirectoriesNames(string path)
        {
            // Returns only the last segment of each subfolder, not full paths.
            // Directory.GetDirectories throws if path does not exist.
            return Directory.GetDirectories(path).Select(d => new DirectoryInfo(d).Name);
        }
    }
}

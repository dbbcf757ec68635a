using System;
using System.IO;
using System.Xml.Linq;
using Pelvilor.Common;
using PrideZa.Diagnostics;

namespace ZalveVan.Helpers
{
    /// <summary>
    /// The program's data folder under the local application data, and the diagnostics settings
    /// file that PelvilorDiagnosticsSettings writes there when none exists.
    /// </summary>
    internal static class CommonHelpers
    {
        public static string GetLocalApplicationData() => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        /// <summary>
        /// Company\Product, relative to the local application data.
        /// </summary>
        public static string GetPelvilorDataPath() => Path.Combine(PathHelper.CompanyName, PathHelper.ProductName);

        public static string LocalApplicationDataPath() => Path.Combine(GetLocalApplicationData(), GetPelvilorDataPath());

        /// <summary>
        /// The settings file's text: a "settings" root whose elements name their setting in their
        /// first attribute and hold it in "value"; the log level is Debug when debugLevel, else
        /// Information, and the debug view is off.
        /// </summary>
        public static string DefaultDiagnosticsConfig(bool debugLevel)
        {
            return new XDocument(
                new XElement("settings",
                    new XElement("setting", new XAttribute("name", "DefaultLogWriterLevel"), new XElement("value", debugLevel ? LogLevel.Debug : LogLevel.Information)),
                    new XElement("setting", new XAttribute("name", "DebugViewActive"), new XElement("value", "false")))).ToString();
        }
    }
}

/*
 * Collects display adapter details from WMI's Win32_VideoController and writes them to the given
 * logger as one structured entry. LogGpuInfo copies six string properties of each adapter into a
 * GpuInfo holder through TryGet. TryGet logs and returns null for a property it can't read, so one
 * bad property does not drop the adapter. If the query itself fails, the failure is logged as a
 * warning and not rethrown.
 */
namespace SyneLin.WsBase.WindowsTools
{
    using System;
    using System.Collections.Generic;
    using System.Management;
    using PrideZa.Diagnostics;

    /// <summary>
    /// GPU analytics
    /// </summary>
    public class GpuAnalytics
    {
        private class GpuInfo
        {
            public string AdapterCompatibility { get; set; }

            public string Caption { get; set; }

            public string Description { get; set; }

            public string InstalledDisplayDrivers { get; set; }

            public string Name { get; set; }

            public string VideoProcessor { get; set; }
        }

        /// <summary>
        /// Logs GPU info on current computer
        /// </summary>
        /// <param name="ideaLogger">Log</param>
        public static void LogGpuInfo(IIdeaLogger ideaLogger)
        {
            // Created before the try block so that adapters collected before a failure are not
            // lost.
            List<GpuInfo> gpuInfos = new List<GpuInfo>();
            try
            {
                var mosGpu = new ManagementObjectSearcher("SELECT * FROM Win32_VideoController");
                foreach (ManagementObject mo in mosGpu.Get())
                {
                    gpuInfos.Add(new GpuInfo
                    {
                        AdapterCompatibility = TryGet(mo, "AdapterCompatibility", ideaLogger),
                        Caption = TryGet(mo, "Caption", ideaLogger),
                        Description = TryGet(mo, "Description", ideaLogger),
                        InstalledDisplayDrivers = TryGet(mo, "InstalledDisplayDrivers", ideaLogger),
                        Name = TryGet(mo, "Name", ideaLogger),
                        VideoProcessor = TryGet(mo, "VideoProcessor", ideaLogger)
                    });
                }

                // Logged once after the loop; a machine with no adapters logs an empty list.
                ideaLogger.LogInformation("Information about current GPU {@GpuInfo}", gpuInfos);
            }
            catch (Exception ex)
            {
                ideaLogger.LogWarning($"Getting GPU informations failed with exception:", ex);
            }
        }

        private static string TryGet(ManagementBaseObject mbo, string propertyName, IIdeaLogger ideaLogger)
        {
            try
            {
                // A missing property throws and a non-string value fails the cast, and both are
                // caught below; a property whose value is null returns null with no log entry.
                return (string)mbo.Properties[propertyName].Value;
            }
            catch (Exception ex)
            {
                ideaLogger.LogError("Failed to get property name {GpuPropertyName}", ex, propertyName);
                return null;
            }
        }
    }
}

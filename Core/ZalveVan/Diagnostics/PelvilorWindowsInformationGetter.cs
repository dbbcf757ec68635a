using System;
using System.Reflection;

namespace ZalveVan.Diagnostics
{
    /// <summary>
    /// Information about the running application that the project files are stamped with.
    /// </summary>
    public class PelvilorWindowsInformationGetter
    {
        /// <summary>
        /// The version of the program's assembly, the one that writes and reads the project files.
        /// </summary>
        public Version GetApplicationVersion()
        {
            return typeof(PelvilorWindowsInformationGetter).Assembly.GetName().Version;
        }
    }
}

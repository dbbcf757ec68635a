namespace SyneLin.WsBase.WindowsTools
{
    using System;
    using System.Runtime.InteropServices;
    using PrideZa.Diagnostics;

    /// <summary>
    /// Application restart functions
    /// </summary>
    public static class RestartManager
    {
        /// <summary>
        /// One shared logger, created when the class is first used.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("common.windowstools.restartmanager");

        /// <summary>
        /// Register app for restart in Windows Restart Manager.
        /// Has to be called without commandline arguments.
        /// </summary>
        public static void RegisterRestart()
        {
            // args[0] is the executable path, so a length of 1 means no arguments were given; the
            // registration is skipped otherwise.
            var args = Environment.GetCommandLineArgs();
            // Without arguments.
            if ((args.Length == 1) && (Environment.OSVersion.Version.Major >= 6))
            {
                // Passing null and None registers a restart with no command-line arguments and no
                // restrictions.
                RegisterApplicationRestart(null, RestartRestrictions.None);
                ideaLogger.LogInformation($"Application with executable path \"{args[0]}\" was registered for restart in Windows Restart Manager.");
            }
        }

#pragma warning disable SA1201 // Elements should appear in the correct order
        /// <summary>
        /// Values are bit flags, so they can be OR-combined; this code only uses None.
        /// </summary>
        [Flags]
        private enum RestartRestrictions
#pragma warning restore SA1201 // Elements should appear in the correct order
        {
            None = 0,
            NotOnCrash = 1,
            NotOnHang = 2,
            NotOnPatch = 4,
            NotOnReboot = 8
        }

        /// <summary>
        /// Imported from kernel32, which exists only on Windows.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int RegisterApplicationRestart(
            [MarshalAs(UnmanagedType.LPWStr)] string commandLineArgs,
            RestartRestrictions flags);
    }
}

using System;
using System.Diagnostics;
using System.IO;

namespace Pelvilor.Common
{
    /// <summary>
    /// Opens a page of the program's help, the HTML files under the Help folder beside the program.
    /// </summary>
    public static class Help
    {
        public static void ShowHelp(string topic)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", string.IsNullOrEmpty(topic) ? "index.html" : topic);
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }
    }
}

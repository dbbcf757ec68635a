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
            Process.Start(new ProcessStartInfo(PagePath(topic)) { UseShellExecute = true });
        }

        /// <summary>
        /// The topic's page: index.html for no topic, an .html page for a topic named without extension.
        /// </summary>
        internal static string PagePath(string topic)
        {
            string page = string.IsNullOrEmpty(topic) ? "index.html" : topic;
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", Path.HasExtension(page) ? page : page + ".html");
        }
    }
}

using System.Globalization;
using System.Threading;

namespace PrideZa.Diagnostics
{
    public static class ThreadCultureExtensions
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("diagnostics.culture");

        /// <summary>
        /// Logs the thread's UI and formatting cultures, naming whose they are (context).
        /// </summary>
        public static void LogCurrentUICulture(this Thread thread, string context, LogLevel level)
        {
            ideaLogger.Log(level, "UI culture of {Context} is '{UICulture}', formatting culture '{Culture}'", null,
                new object[] { context, thread.CurrentUICulture.Name, thread.CurrentCulture.Name });
        }

        /// <summary>
        /// Sets the thread's UI culture and logs the change.
        /// </summary>
        public static void SetCurrentUICulture(this Thread thread, CultureInfo culture, string context)
        {
            thread.CurrentUICulture = culture;
            ideaLogger.LogDebug("UI culture of {Context} set to '{UICulture}'", context, culture.Name);
        }
    }
}

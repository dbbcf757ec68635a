using System;

namespace PrideZa.Diagnostics.Internal
{
    /// <summary>
    /// Reads the UI language override from the environment variable IDEA_APP_LOCALE, beside the
    /// IDEA_ENVIRONMENT_TYPE variable that the program's user information getter reads.
    /// </summary>
    public class IdeaWindowsInformationGetter : IIdeaWindowsInformationGetter
    {
        public string GetAppLocaleOverride() => Environment.GetEnvironmentVariable("IDEA_APP_LOCALE");
    }
}

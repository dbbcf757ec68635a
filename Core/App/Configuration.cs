using System.Resources;

namespace App
{
    /// <summary>
    /// The sign-in's language strings (App.Properties.Resources).
    /// </summary>
    internal static class Configuration
    {
        internal static ResourceManager MyLanguageManager => Properties.Resources.ResourceManager;
    }
}

using System.Resources;

namespace App.Properties
{
    /// <summary>
    /// The sign-in and module dialog strings, from Resources.resx beside this file.
    /// </summary>
    internal static class Resources
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("App.Properties.Resources", typeof(Resources).Assembly);
        internal static string InstanceRunningMessage => ResourceManager.GetString("InstanceRunningMessage");
        internal static string InstanceRunningCaption => ResourceManager.GetString("InstanceRunningCaption");
    }
}

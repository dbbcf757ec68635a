using System.Configuration;

namespace Licensing
{
    /// <summary>
    /// Call proxy: ApplicationSettingsBase.Save, for both Settings and SharedSettings.
    /// </summary>
    internal static class SingletonHolder0732
    {
        internal static void Invoke(ApplicationSettingsBase settings) => settings.Save();
    }
}

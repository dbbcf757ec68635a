using Telerik.Windows.Controls;

namespace Licensing
{
    /// <summary>
    /// Call proxy: the grid's own text for a key (LocalizationManager's lookup, as base.GetStringOverride gives it).
    /// </summary>
    internal static class SingletonHolder047
    {
        internal static string Invoke(LocalizationManager manager, string key) => new LocalizationManager().GetStringOverride(key);
    }
}

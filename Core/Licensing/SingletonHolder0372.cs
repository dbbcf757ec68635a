using System;

namespace Licensing
{
    /// <summary>
    /// Call proxy: Environment.GetFolderPath.
    /// </summary>
    internal static class SingletonHolder0372
    {
        internal static string Invoke(Environment.SpecialFolder folder) => Environment.GetFolderPath(folder);
    }
}

using System.Reflection;

namespace Licensing
{
    /// <summary>
    /// Call proxy: Assembly.Location.
    /// </summary>
    internal static class SharedHolder08
    {
        internal static string cf0c90812bdad721b6a40083ca8b3499d(Assembly assembly) => assembly.Location;
    }
}

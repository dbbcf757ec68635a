using System.Reflection;

namespace Licensing
{
    /// <summary>
    /// Call proxy: the assembly's file, which the validator reads as a URI.
    /// </summary>
    internal static class ServiceHolder111
    {
        internal static string cf0c90812bdad721b6a40083ca8b3499d(Assembly assembly) => assembly.Location;
    }
}

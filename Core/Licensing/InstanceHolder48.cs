using System;
using System.Reflection;

namespace Licensing
{
    /// <summary>
    /// Call proxy: Assembly.GetTypes.
    /// </summary>
    internal static class InstanceHolder48
    {
        internal static Type[] cf0c90812bdad721b6a40083ca8b3499d(Assembly assembly) => assembly.GetTypes();
    }
}

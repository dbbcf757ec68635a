using System;
using System.Reflection;

namespace Licensing
{
    /// <summary>
    /// Call proxy: Type.GetProperty.
    /// </summary>
    internal static class InstanceHolder135
    {
        internal static PropertyInfo cf0c90812bdad721b6a40083ca8b3499d(Type type, string name) => type.GetProperty(name);
    }
}

using System.Reflection;

namespace Licensing
{
    /// <summary>
    /// Call proxy: PropertyInfo.GetValue with an index.
    /// </summary>
    internal static class InstanceHolder37
    {
        internal static object cf0c90812bdad721b6a40083ca8b3499d(PropertyInfo property, object target, object[] index) => property.GetValue(target, index);
    }
}

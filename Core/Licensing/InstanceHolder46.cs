using System.Reflection;

namespace Licensing
{
    /// <summary>
    /// Call proxy: PropertyInfo.GetValue.
    /// </summary>
    internal static class InstanceHolder46
    {
        internal static object cf0c90812bdad721b6a40083ca8b3499d(PropertyInfo property, object target) => property.GetValue(target);
    }
}

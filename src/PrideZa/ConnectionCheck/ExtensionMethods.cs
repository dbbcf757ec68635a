/*
 * Small helpers shared by the checks: a tolerance comparison for doubles, squaring, and
 * reflection-based property copying between objects that share interfaces.
 */
using System;
using System.Linq;
using System.Reflection;

namespace PrideZa.ConnectionCheck
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// The bound is inclusive, e.g. 2.0 versus 2.5 with tolerance 0.5 is equal.
        /// </summary>
        public static bool EqualsWithTolerance(this double baseValue, double otherValue, double tolerance)
        {
            if (Math.Abs(baseValue - otherValue) <= tolerance)
            {
                return true;
            }
            return false;
        }

        public static void CopyPropertiesTo<T>(this T source, T dest)
        {
            // Uses the static type T, not the runtime type, and skips read-only or write-only
            // properties.
            var typeProperties = typeof(T).GetProperties().Where(prop => prop.CanRead && prop.CanWrite);
            foreach (PropertyInfo p in typeProperties)
            {
                p.SetValue(dest, p.GetValue(source));
            }
        }

        public static void CopyAllCommonPropertiesTo(this object source, object dest)
        {
            var sourceInterfaces = source.GetType().GetInterfaces();
            // For each interface both objects implement, copies that interface's properties
            // through the generic CopyPropertiesTo closed over the interface type.
            var destInterfaces = (dest ?? source).GetType().GetInterfaces();
            var sharedInterfaces = sourceInterfaces.Intersect(destInterfaces);

            foreach (var interfac in sharedInterfaces)
            {
                typeof(ExtensionMethods).GetMethod("CopyPropertiesTo", BindingFlags.Static | BindingFlags.Public)
                                        .MakeGenericMethod(interfac)
                                        .Invoke(null, new object[] { source, dest });
            }
        }

        public static double Squared(this double value)
        {
            return value * value;
        }

    }
}

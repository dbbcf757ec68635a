using System;
using System.Linq;
using System.Reflection;

namespace CI.Common
{
    /// <summary>
    /// Copies of property values between objects of different types, by property name.
    /// </summary>
    public static class ReflectionTools
    {
        /// <summary>
        /// Copies each public readable property of source to the writable public property of target
        /// that has its name and a type that takes its value. declaredOnly limits the copy to the
        /// properties that source's own class declares; the excluded names are not copied.
        /// </summary>
        public static void CopyProperties(object source, object target, bool declaredOnly, params string[] excludedProperties)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | (declaredOnly ? BindingFlags.DeclaredOnly : BindingFlags.Default);
            foreach (PropertyInfo sourceProperty in source.GetType().GetProperties(flags))
            {
                if (!sourceProperty.CanRead || sourceProperty.GetIndexParameters().Length > 0 || (excludedProperties != null && excludedProperties.Contains(sourceProperty.Name)))
                {
                    continue;
                }

                PropertyInfo targetProperty = target.GetType().GetProperty(sourceProperty.Name, BindingFlags.Public | BindingFlags.Instance);
                if (targetProperty != null && targetProperty.CanWrite && targetProperty.GetSetMethod() != null && targetProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType))
                {
                    targetProperty.SetValue(target, sourceProperty.GetValue(source));
                }
            }
        }
    }
}

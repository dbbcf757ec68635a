/*
 * Copies a shape by looking up a public method named <Clone>$ on its runtime type through
 * reflection and invoking it with no arguments.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace PrideZa.CssData.Shapes
{
    public static class CssShapeExtension
    {
        /// <summary>
        /// Creates a copy of the shape using <see cref="ICssShape"/> copy constructor.
        /// </summary>
        public static ICssShape Copy(this ICssShape shape)
        {
            return CallCopyConstructor(shape);
        }

        #region Private

        private static ICssShape CallCopyConstructor(ICssShape message)
        {
            // A type without such a method fails here with an ArgumentException instead of
            // returning an uncopied shape.
            MethodInfo method = message.GetType().GetMethod("<Clone>$")
                ?? throw new ArgumentException($"The type {message.GetType()} does not have a method named '<Clone>$'");
            return (ICssShape)method.Invoke(message, [])!;
        }
        #endregion
    }
}

using System;
using System.Linq.Expressions;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
    /// <summary>
    /// Names the properties of an anchor's check results, as the report's columns read them.
    /// </summary>
    public static class AnchorageCalculationDecorator
    {
        /// <summary>
        /// The name of the property the expression reads (() => result.BoltTensionForce gives
        /// "BoltTensionForce"); the expression is not run.
        /// </summary>
        public static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            Expression body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            return (body as MemberExpression)?.Member.Name ?? throw new ArgumentException("The expression reads no property.", nameof(property));
        }
    }
}

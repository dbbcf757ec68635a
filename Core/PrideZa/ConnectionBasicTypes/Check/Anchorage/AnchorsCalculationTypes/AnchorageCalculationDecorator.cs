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
        /// "BoltTensionForce"); the expression is not run. As MyToolkit's ExpressionUtilities reads it.
        /// </summary>
        public static string GetPropertyName<T>(Expression<Func<T>> property) => MyToolkit.Utilities.ExpressionUtilities.GetPropertyName(property);
    }
}

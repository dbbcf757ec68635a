// Stand-in for the MyToolkit package: MyToolkit.Utilities.ExpressionUtilities, the member the program calls.
using System;
using System.Linq.Expressions;

namespace MyToolkit.Utilities
{
    public static class ExpressionUtilities
    {
        /// <summary>The name of the property in a lambda such as () => Name; a boxed value type is unwrapped.</summary>
        public static string GetPropertyName<T>(Expression<Func<T>> expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }
}

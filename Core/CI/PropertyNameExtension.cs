using System;
using System.Linq.Expressions;

namespace CI
{
    /// <summary>
    /// The name of the property that a lambda on the object reads, as in
    /// this.GetPropertyName(m => m.CountryCode), for change notifications.
    /// </summary>
    public static class PropertyNameExtension
    {
        public static string GetPropertyName<T, TProperty>(this T item, Expression<Func<T, TProperty>> expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }
}

// Stand-in for the MyToolkit package: the Set and RaisePropertyChanged forms that name the property by a
// lambda over the view model (o => o.Name), the members the program calls.
using System;
using System.Linq.Expressions;
using MyToolkit.Model;

namespace MyToolkit.Mvvm
{
    public static class ObservableObjectExtensions
    {
        /// <summary>Stores the value and raises PropertyChanged for the named property; false when it was equal already.</summary>
        public static bool Set<TClass, T>(this TClass obj, Expression<Func<TClass, T>> propertyNameExpression, ref T field, T value)
            where TClass : ObservableObject
        {
            return obj.Set(GetName(propertyNameExpression), ref field, value);
        }

        public static void RaisePropertyChanged<TClass, T>(this TClass obj, Expression<Func<TClass, T>> propertyNameExpression)
            where TClass : ObservableObject
        {
            obj.RaisePropertyChanged(GetName(propertyNameExpression));
        }

        private static string GetName<TClass, T>(Expression<Func<TClass, T>> propertyNameExpression)
        {
            var body = propertyNameExpression.Body is UnaryExpression unary ? unary.Operand : propertyNameExpression.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }
}

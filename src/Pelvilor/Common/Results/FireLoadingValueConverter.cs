/*
 * Builds display text from a two-value multi-binding. The first value is formatted with the
 * surface load converter. When the second value is negative, its absolute value is added in
 * parentheses. Unset inputs, or a null second value, give an empty string.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.Results
{
    public class FireLoadingValueConverter : IMultiValueConverter
    {
        private static IMultiValueConverter instance;
        public static IMultiValueConverter Instance => instance ?? (instance = new FireLoadingValueConverter());

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // DependencyProperty.UnsetValue arrives while a source is unresolved, so returning
            // early keeps it away from the double casts below.
            if (values[1] == null || values[0].Equals(DependencyProperty.UnsetValue) || values[1].Equals(DependencyProperty.UnsetValue))
            {
                return string.Empty;
            }

            double ch = (double)values[0];
            double con = (double)values[1];

            var chText = UnitConverters.SurfaceLoadConverter.Convert(ch, typeof(double), null, null);

            // Example: values 1.5 and -0.4 give the formatted 1.5 followed by the formatted 0.4 in
            // parentheses. A zero or positive second value shows only the first.
            if (con < 0)
            {
                var conText = UnitConverters.SurfaceLoadConverter.Convert(Math.Abs(con), typeof(double), null, null);
                return string.Format(culture, "{0} ({1})", chText, conText);
            }
            else
            {
                return string.Format(culture, "{0}", chText);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * WPF multi-value converter that reports whether the first bound value is greater than the second.
 * It returns false when fewer than two values arrive or when either binding is still unset.
 * Converting back is not supported.
 */
using System.Windows;

using System.Windows.Data;
using System;
using System.Globalization;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    public class ISGreaterConverter : IMultiValueConverter
    {
        public ISGreaterConverter()
        {
        }

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType,
                              object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Length < 2) { return false; }

            if (values[0] == DependencyProperty.UnsetValue ||
                values[1] == DependencyProperty.UnsetValue)
                return false;

            // Both values must be boxed doubles, because unboxing any other type throws. For
            // example, 2.5 and 1.0 give true, and 1.0 and 1.0 give false.
            var int1 = (double)values[0];
            var int2 = (double)values[1];

            return (int1 > int2);
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes,
                                    object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        #endregion

    }
}

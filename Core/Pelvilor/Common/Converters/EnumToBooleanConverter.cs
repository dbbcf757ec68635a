using System;
using System.Globalization;
using System.Windows.Data;

namespace Pelvilor.Common.Converters
{
    /// <summary>
    /// True when the bound enum value equals the parameter; a checked radio button gives the
    /// parameter back, an unchecked one leaves the value as it is.
    /// </summary>
    public class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool b && b ? parameter : Binding.DoNothing;
        }
    }
}

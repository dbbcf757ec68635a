using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Common.Converters
{
    /// <summary>
    /// Writes an enum value by its name.
    /// </summary>
    public class EnumToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString() ?? string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string name && targetType.IsEnum ? Enum.Parse(targetType, name) : null;
        }
    }
}

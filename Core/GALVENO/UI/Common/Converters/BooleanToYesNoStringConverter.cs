using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Common.Converters
{
    /// <summary>
    /// Writes a flag as "Yes" or "No"; anything else as empty text.
    /// </summary>
    public class BooleanToYesNoStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isYes ? (isYes ? "Yes" : "No") : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Equals(value as string, "Yes", StringComparison.OrdinalIgnoreCase);
        }
    }
}

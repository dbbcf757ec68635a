using System;
using System.Globalization;
using System.Windows.Data;

namespace SyneLin.WsBase.Converters
{
    /// <summary>
    /// Writes a value as it is, in the culture's format; the unit converters, which scale it first, derive from it.
    /// </summary>
    public class StraightConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IFormattable formattable ? formattable.ToString(null, culture) : value?.ToString() ?? string.Empty;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}

using System;
using System.Globalization;
using System.Windows.Data;

namespace CI.Common.UnitConverters
{
    /// <summary>
    /// Display of a temperature kept in kelvin in °C; "htmlSign" (or "sign") asks for the unit
    /// label alone.
    /// </summary>
    public class TemperatureConverter : IValueConverter
    {
        private const double Zero = 273.15;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = parameter as string;
            if (text == "htmlSign" || text == "sign")
                return "°C";
            if (value == null)
                return string.Empty;
            return (System.Convert.ToDouble(value, CultureInfo.InvariantCulture) - Zero).ToString("F0", culture ?? CultureInfo.CurrentCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return double.TryParse((value as string)?.Replace("°C", string.Empty).Trim(), NumberStyles.Float, culture ?? CultureInfo.CurrentCulture, out double number)
                ? number + Zero
                : Binding.DoNothing;
        }
    }
}

using System;
using System.Globalization;
using System.Windows.Data;

namespace Pelvilor.Common.Converters
{
    /// <summary>
    /// A time in seconds shown in minutes with one decimal place, e.g. 1830 gives "30.5 min".
    /// </summary>
    public class TimeMinuteValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double seconds = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return (seconds / 60).ToString("F1", culture ?? CultureInfo.CurrentCulture) + " min";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = (value as string)?.Replace("min", string.Empty).Trim();
            return double.TryParse(text, NumberStyles.Float, culture ?? CultureInfo.CurrentCulture, out double minutes) ? minutes * 60 : Binding.DoNothing;
        }
    }
}

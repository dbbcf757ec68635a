/*
 * Maps a bound bool to an ExpandDirection arrow for one-way bindings. It uses a shared instance
 * that is created the first time it is read.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Pelvilor.Common.Converters
{
    public class BoolArrowDirectionConverter : IValueConverter
    {
        private static IValueConverter instance;

        /// <summary>
        /// Converter instance
        /// </summary>
        public static IValueConverter Instance => instance ?? (instance = new BoolArrowDirectionConverter());

        /// <summary>
        /// Converter method
        /// </summary>
        /// <param name="value">true/false</param>
        /// <returns>return Down when true and Up when false</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast needs a real bool. Null throws NullReferenceException and any
            // other type throws InvalidCastException.
            return (bool)value ? ExpandDirection.Down : ExpandDirection.Up;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding back is not supported, so the converter must only be used one-way.
            throw new NotImplementedException();
        }
    }
}

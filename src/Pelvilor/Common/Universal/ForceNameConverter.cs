/*
 * Shows a bound value with the resource's short force prefix in front, for one-way bindings;
 * Instance hands out one shared converter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Pelvilor.Common.Universal
{
    public class ForceNameConverter : IValueConverter
    {
        private readonly string prefix;

        public ForceNameConverter()
        {
            this.prefix = Resources.Properties.Resources.ForceShort;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value gives the prefix alone; any other value uses its own ToString, so 3
            // becomes the prefix followed by 3.
            return $"{prefix}{value}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        
        private static IValueConverter instance;
        public static IValueConverter Instance = instance ?? (instance = new ForceNameConverter());
    }
}

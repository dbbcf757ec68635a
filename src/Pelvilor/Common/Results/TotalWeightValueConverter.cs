/*
 * Rounds a bound weight for display. NaN returns Binding.DoNothing, so the target keeps its
 * current value. Any other value goes through Math.Round, using the decimal places given in the
 * converter parameter, or 0 when the parameter is missing or not an integer.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.Results
{
    public class TotalWeightValueConverter : IValueConverter
    {
        private static IValueConverter instance;
        public static IValueConverter Instance => instance ?? (instance = new TotalWeightValueConverter());

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double doubleValue = (double)value;
            if (double.IsNaN(doubleValue))
            {
                return Binding.DoNothing;
            }

            if (parameter is null || !int.TryParse(parameter.ToString(), out int round))
            {
                round = 0;
            }

            // Decimal places from the parameter apply only with "talvedex". Otherwise the value is
            // always rounded to a whole number.
            if (!CommandLineArgs.Contains("talvedex"))
            {
                round = 0;
            }

            // Math.Round rounds midpoints to even by default, so 2.5 gives 2. Example: 12.346 with
            // parameter "2" gives 12.35 under "talvedex" and 12 otherwise.
            return Math.Round(doubleValue, round);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

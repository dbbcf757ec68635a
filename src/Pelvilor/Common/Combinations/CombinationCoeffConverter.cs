/*
 * Formats float coefficients for display and parses edited text back through the shared CI
 * coefficient converter. Both directions use the current thread culture and ignore the culture
 * that the binding passes in. A NaN coefficient is shown as a dash. Any value that is not a float
 * is shown as an empty string. Text that cannot be parsed leaves the bound source unchanged.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Data;
using System.Windows.Markup;
using CI;
using Pelvilor.Resources;

namespace Pelvilor.Common.Combinations
{
    public class CombinationCoeffConverter : IValueConverter
    {
        private static IValueConverter instance;

        public CombinationCoeffConverter()
        {
        }
        /// <summary>
        /// The private field is initialised before this one, so it is still null here and the
        /// instance is created once as the type initialises.
        /// </summary>
        public static IValueConverter Instance = instance ?? (instance = new CombinationCoeffConverter());

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (value is float)
            {
                var floatValue = (float)value;
                if (float.IsNaN(floatValue))
                    return "-";

                // The float is widened to double and formatted with the "default" format
                // parameter.
                return UnitConverters.CoeffConverter.Convert((double)floatValue, typeof(string), "default", Thread.CurrentThread.CurrentCulture);
            }
            return "";

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (value is string)
            {
                try
                {
                    // The CI converter is expected to return a boxed double, so the unboxing cast
                    // must match that type.
                    return (double)UnitConverters.CoeffConverter.ConvertBack(value, typeof(double), "double", Thread.CurrentThread.CurrentCulture);
                }
                catch (Exception)
                {
                }
            }

            // Binding.DoNothing tells WPF to keep the source value, so unparsable or non-string
            // input does not overwrite the coefficient.
            return Binding.DoNothing;
        }
    }
}

/*
 * Turns a BayType into its display text, taken from the resource strings.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Pelvilor.DataModel;
using Pelvilor.Resources.Properties;

namespace Pelvilor.SideRails.Views.Results
{
    // Converts a bay type to its name
    public class BayTypeValueConverter : IValueConverter
    {
        private static IValueConverter instance = null;
        /// <summary>
        /// The converter is created on first access and then reused.
        /// </summary>
        public static IValueConverter Instance => instance ?? (instance = new BayTypeValueConverter());

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws if the value is null or is not a BayType.
            var bayType = (BayType)value;
            // Only EndBay gets the end bay text. Every other bay type value shows the inner bay
            // text.
            return bayType != BayType.EndBay ? Resources.SS_InnerBay : Resources.SS_EndBay;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding must be one-way, because converting back always throws.
            throw new NotImplementedException();
        }
    }
}

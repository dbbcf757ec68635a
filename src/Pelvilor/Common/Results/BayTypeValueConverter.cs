/*
 * Turns a bay type into its display label for one-way bindings. The value is cast to BayType:
 * Inner gives the inner-bay resource text, and any other value gives the end-bay text. One shared
 * instance is created on first access.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Pelvilor.DataModel;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.Results
{

    public class BayTypeValueConverter : IValueConverter
    {
        private static IValueConverter instance;
        public static IValueConverter Instance => instance ?? (instance = new BayTypeValueConverter());

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (BayType) value == BayType.Inner
                ? Resources.Properties.Resources.SS_InnerBay
                : Resources.Properties.Resources.SS_EndBay;
        }

        /// <summary>
        /// This converter only displays values; writing back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

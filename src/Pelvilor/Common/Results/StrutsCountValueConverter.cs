/*
 * Formats a strut count with a label taken from a two-value multi-binding. A count of zero shows
 * just the number. The label "Section" is replaced by the localized profile text, and any other
 * label is shown as it is, in parentheses after the count. Unset inputs or a null label give an
 * empty string.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.Results
{
    public class StrutsCountValueConverter : IMultiValueConverter
    {
        private static IMultiValueConverter instance;
        public static IMultiValueConverter Instance => instance ?? (instance = new StrutsCountValueConverter());

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[1] == null || values[0].Equals(DependencyProperty.UnsetValue) || values[1].Equals(DependencyProperty.UnsetValue))
            {
                return string.Empty;
            }

            int count = (int)values[0];

            if (count == 0)
            {
                return count.ToString(culture);
            }
            else if (values[1].Equals("Section"))
            {
                return string.Format(culture, "{0} ({1})", count, Resources.Properties.Resources.UM_StrutsProfile);
            }
            else
            {
                // Example: count 3 with label X gives "3 (X)", formatted with the binding culture.
                return string.Format(culture, "{0} ({1})", count, values[1]);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Computes a width from a ListView's GridView: the sum of the actual widths of its first columns,
 * plus a numeric Tag when one is set, minus 22. The converter parameter sets how many columns are
 * summed. It defaults to 2 when missing or not an integer.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace Pelvilor.Common.Results
{
    [ValueConversion(typeof(ListView), typeof(double))]
    public class GridViewColumnPositionConverter : IValueConverter
    {
        private static IValueConverter instance;

        public static IValueConverter Instance => instance ?? (instance = new GridViewColumnPositionConverter());

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var listView = value as ListView;
            var gridView = listView.View as GridView;

            if (parameter is null || !int.TryParse(parameter.ToString(), out int parameterInt))
            {
                parameterInt = 2;
            }

            // Take stops at the column count, so a larger parameter sums every column. Example:
            // parameter 3, columns 100, 50, 80 and 40, and Tag 10 give 230 + 10 - 22 = 218.
            var width =
                gridView.Columns.Take(parameterInt).Aggregate(0d, (acc, column) => acc + column.ActualWidth);

            if (!(listView.Tag is null))
            {
                // Tag must hold a boxed double for this cast.
                width += (double)listView.Tag;
            }

            return width - 22;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * Turns a bound collection or sequence into a Visibility, so an element can be shown only while
 * its source has at least one item. It is one-way, and Instance hands out one shared converter.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Pelvilor.Common.Converters
{
    public class AnyItemToVisibilityConverter : IValueConverter
    {
        private static IValueConverter instance;

        /// <summary>
        /// The converter is created on the first read and then reused.
        /// </summary>
        public static IValueConverter Instance => instance ?? (instance = new AnyItemToVisibilityConverter());

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var collection = value as ICollection;
            if (collection != null)
            {
                // An ICollection answers from Count, so the items are never enumerated.
                return collection.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
            var sequence = value as IEnumerable;
            if (sequence != null)
            {
                // Only the first MoveNext is run, so a long or lazy sequence is not walked. A
                // non-empty string also counts as a sequence.
                return sequence.GetEnumerator().MoveNext() ? Visibility.Visible : Visibility.Collapsed;
            }

            // Null and any value that is not a sequence give Collapsed.
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

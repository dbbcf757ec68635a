/*
 * Converts a results object to true only when it is a SameSpanResultsExtended. Any other value,
 * including null, gives false.
 */
using System.Windows.Data;
using Pelvilor.CalcController.Purlins;

namespace Pelvilor.SideRails.Views
{
    public class IsExtendedResultConverter : IValueConverter
    {
        static IValueConverter instance = null;
        /// <summary>
        /// The field initializer runs once, when the type is first used, so every binding shares
        /// one converter.
        /// </summary>
        public static IValueConverter Instance = instance ?? (instance = new IsExtendedResultConverter());

        public object Convert(object value, System.Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return value is SameSpanResultsExtended;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The binding must be one-way, because converting back always throws.
            throw new System.NotImplementedException();
        }
    }
}

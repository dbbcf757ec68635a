/*
 * Converts a value to true when it is SameSpanResultsExtended and to false otherwise, including
 * null; converting back throws.
 */
using System;
using System.Windows.Data;
using Pelvilor.CalcController.Purlins;

namespace Pelvilor.SideRails.Views
{
  public class IsExtendedResultConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return value is SameSpanResultsExtended;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }

    private static IValueConverter instance;
    /// <summary>
    /// This static field initializer runs once when the type is initialized, so it always creates
    /// one shared converter.
    /// </summary>
    public static IValueConverter Instance = instance ?? (instance = new IsExtendedResultConverter());
  }
}

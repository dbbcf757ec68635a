/*
 * Turns a BayType into the localized bay label for display; the conversion is one-way, and the
 * lazily created Instance is shared.
 */
using System;
using System.Windows.Data;
using Pelvilor.DataModel;
using Pelvilor.Resources.Properties;

namespace Pelvilor.SideRails.Views.Results
{
  public class BayTypeValueConverter : IValueConverter
  {
    private static IValueConverter instance;
    public static IValueConverter Instance { get { return instance ?? (instance = new BayTypeValueConverter()); } }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Every value other than End reads as inner bay; unboxing throws on null or on a value that
      // is not a BayType.
      if (((BayType)value) != BayType.End) return Resources.Properties.Resources.SS_InnerBay;
      return Resources.Properties.Resources.SS_EndBay;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}

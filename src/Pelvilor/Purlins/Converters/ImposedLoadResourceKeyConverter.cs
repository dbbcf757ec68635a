namespace Pelvilor.Purlins.Converters
{
  using System;
  using System.Globalization;
  using System.Windows.Data;

  using Pelvilor.DataModel;

  /// <summary>
  /// Selects a translation resource key for manual vs automatic imposed loads based on country.
  /// </summary>
  public class ImposedLoadResourceKeyConverter : IValueConverter
  {
    private static IValueConverter instance;

    /// <summary>
    /// Gets the singleton instance of the converter.
    /// </summary>
    public static IValueConverter Instance => instance ??= new ImposedLoadResourceKeyConverter();

    /// <summary>
    /// Converts a country code to a resource key, with separate keys for UK/Ireland and for
    /// other countries.
    /// </summary>
    public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // A null or non-CountryCode value throws here, since the cast is unboxing rather than a
      // checked conversion.
      var country = (CountryCode)value;
      var isAutomatge = false;
      // Any parameter other than "AutomaticLoad", in any letter case, including null, selects the
      // manual key.
      if (string.Equals(parameter as string, "AutomaticLoad", StringComparison.OrdinalIgnoreCase))
      {
        isAutomatge = true;
      }

      switch (country)
      {
        case CountryCode.GB:
        case CountryCode.IE:
        {
          return isAutomatge ? "AutomaticLoad" : "ProfilLoMpa";
        }

        // Every country except the two UK and Ireland codes shares one key pair.
        default:
        {
          return isAutomatge ? "Automatic" : "Other";
        }
      }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}

namespace Pelvilor.Purlins.Converters
{
  using System;
  using System.Globalization;
  using System.Windows.Data;

  /// <summary>
  /// Converts a Z profile name value to a string representation for display.
  /// </summary>
  public class ProfileZNameConverter : IValueConverter
  {
    private static IValueConverter instance;

    /// <summary>
    /// Gets the singleton instance of the converter.
    /// </summary>
    public static IValueConverter Instance => instance ??= new ProfileZNameConverter();

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // A non-string value becomes null, leaving the target empty instead of throwing.
      return value as string;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Returns the value as given, so two-way bindings write the edited name back unchanged.
      return value;
    }
  }
}

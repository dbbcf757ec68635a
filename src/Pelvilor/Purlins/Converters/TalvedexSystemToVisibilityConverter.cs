namespace Pelvilor.Purlins.Converters
{
  using System;
  using System.Globalization;
  using System.Windows;
  using System.Windows.Data;

  using Pelvilor.DataModel;

  /// <summary>
  /// Shows an element only when the selected Talvedex system matches the parameter value.
  /// </summary>
  public class TalvedexSystemToVisibilityConverter : IValueConverter
  {
    private static IValueConverter instance;

    /// <summary>
    /// Gets the singleton instance of the converter.
    /// </summary>
    public static IValueConverter Instance => instance ??= new TalvedexSystemToVisibilityConverter();

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Both casts throw if the value or the parameter is null or not an TalvedexSystem, so a
      // string parameter from markup fails.
      var system = (TalvedexSystem)value;
      var systemCheck = (TalvedexSystem)parameter;

      // Collapsed rather than Hidden, so a non-matching element takes no layout space.
      return system == systemCheck ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}

namespace Pelvilor.Purlins.Converters
{
  using System;
  using System.Globalization;
  using System.Windows;
  using System.Windows.Data;

  using Pelvilor.DataModel;

  /// <summary>
  /// Shows an element only when the purlins view is in the calculation state.
  /// </summary>
  public class ViewStateVisibilityConverter : IValueConverter
  {
    private static IValueConverter instance;

    /// <summary>
    /// Gets the singleton instance of the converter.
    /// </summary>
    public static IValueConverter Instance => instance ??= new ViewStateVisibilityConverter();

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // The unboxing cast throws on null or on a value that is not a ViewState.
      return (ViewState)value == ViewState.Calculation ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}

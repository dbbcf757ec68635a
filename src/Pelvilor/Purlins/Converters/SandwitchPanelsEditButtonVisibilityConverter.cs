namespace Pelvilor.Purlins.Converters
{
  using System;
  using System.Globalization;
  using System.Windows;
  using System.Windows.Data;

  using Pelvilor.DataModel;

  /// <summary>
  /// Shows sandwich panel edit button only when the stability restriction requires it
  /// (intermediate bracing or both).
  /// </summary>
  public class SandwitchPanelsEditButtonVisibilityConverter : IValueConverter
  {
    private static IValueConverter instance;

    /// <summary>
    /// Gets the singleton instance of the converter.
    /// </summary>
    public static IValueConverter Instance => instance ??= new SandwitchPanelsEditButtonVisibilityConverter();

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Any other value type, including null, leaves the target's current visibility as it is.
      if (value is StabilityRestriction stabilityRestriction)
      {
        // Hidden keeps the button's layout space, so neighbouring controls do not shift when the
        // bracing option changes.
        return stabilityRestriction is StabilityRestriction.IntermediateBracing
                 or StabilityRestriction.Both
                 ? Visibility.Visible
                 : Visibility.Hidden;
      }

      return Binding.DoNothing;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}

using PrideZa.Mvvm.Command;
using SyneLin.MprlClient.Editor.View;
using SyneLin.MprlClient.Properties;
using SyneLin.MprlEditor.View.Commands;

namespace SyneLin.MprlClient.Editor.Commands
{
  /// <summary>
  /// Edits how the CSV table files separate fields, decimals and digit groups (the user settings),
  /// in the CSV settings control; the settings are saved on OK and reloaded on Cancel.
  /// </summary>
  public class CSVSettingsCommand : CommandBaseWithValidation
  {
    public override void Execute(object parameter)
    {
      using var window = new MprlCommandWindow(Validate) { Title = Resources.CsvSettings };
      window.MyContent.Content = new CSVSettingsControl { DataContext = Settings.Default };
      if (window.ShowDialog() == true)
      {
        Settings.Default.Save();
      }
      else
      {
        Settings.Default.Reload();
      }
    }

    /// <summary>
    /// The settings' error, or null: each separator must be given, and the decimal separator may be
    /// neither the fields delimiter nor the group separator.
    /// </summary>
    public static string Validate()
    {
      Settings s = Settings.Default;
      if (string.IsNullOrEmpty(s.FieldsDelimiter) || string.IsNullOrEmpty(s.DecimalSeparator) || string.IsNullOrEmpty(s.NumberGroupSeparator))
      {
        return Resources.CsvSettingsMissing;
      }
      if (s.DecimalSeparator == s.FieldsDelimiter || s.DecimalSeparator == s.NumberGroupSeparator)
      {
        return Resources.CsvSettingsDecimalClash;
      }
      return null;
    }
  }
}

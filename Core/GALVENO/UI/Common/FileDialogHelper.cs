using Microsoft.Win32;

namespace GALVENO.UI.Common
{
  /// <summary>
  /// The file dialogs of the user interface.
  /// </summary>
  public static class FileDialogHelper
  {
    /// <summary>
    /// Asks for a file to save to; null when the user cancels.
    /// </summary>
    public static string SaveFile(string filter, string title)
    {
      var dialog = new SaveFileDialog { Filter = filter, Title = title };
      return dialog.ShowDialog() == true ? dialog.FileName : null;
    }
  }
}

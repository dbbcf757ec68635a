using System.Windows;

namespace GALVENO.UI.Common
{
  /// <summary>
  /// The message boxes of the user interface.
  /// </summary>
  public static class MessageDialog
  {
    public static void Error(string message)
    {
      MessageBox.Show(message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
    }
  }
}

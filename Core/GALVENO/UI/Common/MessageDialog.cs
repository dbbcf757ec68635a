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

    /// <summary>
    /// Shows the message on the user interface's thread, from any thread.
    /// </summary>
    public static void MessageTreadSafe(string title, string message, MessageDesign design)
    {
      var image = design == MessageDesign.ERROR ? MessageBoxImage.Error : design == MessageDesign.WARNING ? MessageBoxImage.Warning : MessageBoxImage.Information;
      var dispatcher = Application.Current?.Dispatcher;
      if (dispatcher != null && !dispatcher.CheckAccess())
      {
        dispatcher.Invoke(() => MessageBox.Show(message, title, MessageBoxButton.OK, image));
      }
      else
      {
        MessageBox.Show(message, title, MessageBoxButton.OK, image);
      }
    }
  }
}

using System.Windows;

namespace GALVENO.UI.Common.Dialogs.Metro
{
  /// <summary>
  /// A modal dialog window of the program's look:
  /// centred on its owner, sized to its content, not in the task bar.
  /// </summary>
  public class MetroDialogWindow : Window
  {
    public MetroDialogWindow()
    {
      WindowStartupLocation = WindowStartupLocation.CenterOwner;
      SizeToContent = SizeToContent.WidthAndHeight;
      ShowInTaskbar = false;
      ResizeMode = ResizeMode.NoResize;
    }
  }
}

using System.Windows;

namespace SyneLin.Controls
{
  /// <summary>
  /// A plain dialog window centred on its owner (no file of the first commit holds this class).
  /// </summary>
  public class SimpleWindow : Window
  {
    public SimpleWindow()
    {
      WindowStartupLocation = WindowStartupLocation.CenterOwner;
      ShowInTaskbar = false;
    }
  }
}

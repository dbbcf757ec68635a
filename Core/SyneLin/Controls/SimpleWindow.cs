using System.Windows;

namespace SyneLin.Controls
{
  /// <summary>
  /// A plain dialog window centred on its owner.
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

using System.Windows;

namespace SyneLin.Controls
{
  /// <summary>
  /// A dialog window shown modally over the application's main window; the caller reads its DialogResult.
  /// </summary>
  public class ModalDialogBase : Window
  {
    public ModalDialogBase()
    {
      WindowStartupLocation = WindowStartupLocation.CenterOwner;
      ShowInTaskbar = false;
      if (Application.Current?.MainWindow is Window main && main != this && main.IsLoaded)
      {
        Owner = main;
      }
    }
  }
}

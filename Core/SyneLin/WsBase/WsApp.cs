using System.Windows;

namespace SyneLin.WsBase
{
  /// <summary>
  /// The application of a workspace program: it shows the About dialog, and each program gives its
  /// own preferences dialog.
  /// </summary>
  public abstract class WsApp : Application
  {
    public static void AboutDialog()
    {
      new About().ShowDialog();
    }

    public abstract void PreferencesDialog(object eventAggregator);
  }
}

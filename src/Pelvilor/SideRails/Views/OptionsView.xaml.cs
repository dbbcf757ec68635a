using System.Windows.Controls;

namespace Pelvilor.SideRails.Views
{
  /// <summary>
  /// Interaction logic for OptionsView.xaml
  /// </summary>
  public partial class OptionsView : UserControl
  {
    /// <summary>
    /// Only loads the XAML; no view model is set here.
    /// </summary>
    public OptionsView()
    {
      InitializeComponent();
    }
  }
}

using Pelvilor.Common;
using Pelvilor.DataModel.SideRails;
using Pelvilor.SideRails.ViewModels;
using System.Windows.Controls;

namespace Pelvilor.SideRails.Views
{
  /// <summary>
  /// Interaction logic for WallModuleView.xaml
  /// </summary>
  public partial class WallModuleView : UserControl, IControl
  {
    public IModuleViewModel ViewModel => (IModuleViewModel)DataContext;

    public WallModuleView()
    {
      InitializeComponent();
      // Only "talvedex" shows the normal force row; the wall view adds no export buttons.
      if (CommandLineArgs.Contains("talvedex"))
      {
        normalForceRow.IsVisible = true;
      }
    }

    /// <summary>
    /// Runs the view model's ModuleView_Loaded, which reads an opened item's saved results once.
    /// </summary>
    private void WallModuleView_Loaded(object sender, System.Windows.RoutedEventArgs e) => ((WallModuleViewModel)DataContext).ModuleView_Loaded.Execute(null);
  }
}

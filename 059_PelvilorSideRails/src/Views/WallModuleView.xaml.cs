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
  }
}

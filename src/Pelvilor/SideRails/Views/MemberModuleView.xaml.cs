using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.SideRails.ViewModels;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;

namespace Pelvilor.SideRails.Views
{
  /// <summary>
  /// Interaction logic for MemberModuleView.xaml
  /// </summary>
  public partial class MemberModuleView : UserControl, IControl
  {
    public IModuleViewModel ViewModel => (IModuleViewModel)DataContext;

    public MemberModuleView()
    {
      InitializeComponent();
      // With "talvedex", the normal force row is shown and two spreadsheet export buttons are
      // added. Their parameter chooses end bay or inner bay results.
      if (CommandLineArgs.Contains("talvedex"))
      {
        normalForceRow.IsVisible = true;

        var kp = new Button { Content = "XLS KP" };
        // The path resolves against the DataContext the button inherits once it is in the panel.
        kp.SetBinding(Button.CommandProperty, new Binding("ExportResultsCommand"));
        kp.CommandParameter = BayType.End;

        var vp = new Button { Content = "XLS VP" };
        vp.SetBinding(Button.CommandProperty, new Binding("ExportResultsCommand"));
        vp.CommandParameter = BayType.Inner;

        var sp = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 0, 0, 0), VerticalAlignment = VerticalAlignment.Top };
        sp.Children.Add(kp);
        sp.Children.Add(vp);
        panelFireExport.Children.Add(sp);
      }
    }

    /// <summary>
    /// Runs the view model's ModuleView_Loaded, which reads an opened item's saved results once.
    /// </summary>
    private void MemberModuleView_Loaded(object sender, RoutedEventArgs e) => ((MemberModuleViewModel)DataContext).ModuleView_Loaded.Execute(null);
  }
}

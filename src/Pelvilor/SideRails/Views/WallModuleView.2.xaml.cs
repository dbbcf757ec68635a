using System.Windows.Controls;
using Pelvilor.Common;
using Pelvilor.DataModel;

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
            // The normal force row is shown only in the talvedex edition.
            if (CommandLineArgs.Contains("talvedex"))
            {
                normalForceRow.IsVisible = true;
            }
        }
    }
}

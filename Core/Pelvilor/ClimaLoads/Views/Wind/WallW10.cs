using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// A page of the wind (EN) screen (its markup in WallW10.xaml); its data context is
    /// the WindLoadViewModel.
    /// </summary>
    public partial class WallW10 : UserControl
    {
        public WallW10()
        {
            InitializeComponent();
        }
    }
}

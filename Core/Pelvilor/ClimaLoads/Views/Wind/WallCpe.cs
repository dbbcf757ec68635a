using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// A page of the wind (EN) screen (its markup in WallCpe.xaml); its data context is
    /// the WindLoadViewModel.
    /// </summary>
    public partial class WallCpe : UserControl
    {
        public WallCpe()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// A page of the wind (EN) screen (its markup in WallCpi.xaml); its data context is
    /// the WindLoadViewModel.
    /// </summary>
    public partial class WallCpi : UserControl
    {
        public WallCpi()
        {
            InitializeComponent();
        }
    }
}

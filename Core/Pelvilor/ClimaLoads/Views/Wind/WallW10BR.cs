using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// A page of the wind (BR) screen (its markup in WallW10BR.xaml); its data context is
    /// the WindLoadBRViewModel.
    /// </summary>
    public partial class WallW10BR : UserControl
    {
        public WallW10BR()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// A page of the wind (BR) screen (its markup in EvlatraWallBR.xaml); its data context is
    /// the WindLoadBRViewModel.
    /// </summary>
    public partial class EvlatraWallBR : UserControl
    {
        public EvlatraWallBR()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// A page of the wind (BR) screen (its markup in EvlatraBR.xaml); its data context is
    /// the WindLoadBRViewModel.
    /// </summary>
    public partial class EvlatraBR : UserControl
    {
        public EvlatraBR()
        {
            InitializeComponent();
        }
    }
}

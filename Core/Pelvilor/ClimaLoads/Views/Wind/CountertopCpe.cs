using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// A page of the wind (EN) screen (its markup in CountertopCpe.xaml); its data context is
    /// the WindLoadViewModel.
    /// </summary>
    public partial class CountertopCpe : UserControl
    {
        public CountertopCpe()
        {
            InitializeComponent();
        }
    }
}

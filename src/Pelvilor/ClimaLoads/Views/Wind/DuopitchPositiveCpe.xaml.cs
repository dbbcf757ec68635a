using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// Interaction logic for DuopitchPositiveCpe.xaml
    /// </summary>
    public partial class DuopitchPositiveCpe : UserControl
    {
        public DuopitchPositiveCpe()
        {
            // Builds the XAML tree, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}

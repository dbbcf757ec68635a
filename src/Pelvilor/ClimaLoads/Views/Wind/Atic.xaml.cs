using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// Interaction logic for Atic.xaml
    /// </summary>
    public partial class Atic : UserControl
    {
        public Atic()
        {
            // Builds the XAML tree, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// Логика взаимодействия для WallCpiBR.xaml
    /// </summary>
    public partial class WallCpiBR : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the markup; this view declares no named elements.
        /// </summary>
        public WallCpiBR()
        {
            InitializeComponent();
        }
    }
}

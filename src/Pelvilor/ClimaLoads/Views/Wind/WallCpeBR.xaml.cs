using System.Windows;
using System.Windows.Controls;


namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// Логика взаимодействия для WallCpeBR.xaml
    /// </summary>
    public partial class WallCpeBR : UserControl
    {

        /// <summary>
        /// InitializeComponent loads the markup; this view declares no named elements.
        /// </summary>
        public WallCpeBR()
        {
            InitializeComponent();
        }
    }
}

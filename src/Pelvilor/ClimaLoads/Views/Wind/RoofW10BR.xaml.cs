using System.Windows;
using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// Логика взаимодействия для RoofW10BR.xaml
    /// </summary>
    public partial class RoofW10BR : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML and assigns RoofNumberBox; use it only afterwards.
        /// </summary>
        public RoofW10BR()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a wind user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// Interaction logic for DuopitchNegativeCpeBR.xaml
    /// </summary>
    public partial class DuopitchNegativeCpeBR : UserControl
    {
        public DuopitchNegativeCpeBR()
        {
            InitializeComponent();
        }
    }
}

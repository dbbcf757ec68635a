/*
 * Code-behind for a wind input user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// Interaction logic for CommonDataInputBRView.xaml
    /// </summary>
    public partial class CommonDataInputBRView : UserControl
    {
        public CommonDataInputBRView()
        {
            InitializeComponent();
        }
    }
}

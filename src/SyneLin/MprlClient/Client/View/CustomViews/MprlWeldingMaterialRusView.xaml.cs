/*
 * Empty code-behind for a WPF user control; all content comes from its XAML.
 */
using System.Windows.Controls;

namespace SyneLin.MprlClient.Client.View.CustomViews
{
    public partial class MprlWeldingMaterialRusView : UserControl
    {
        public MprlWeldingMaterialRusView()
        {
            InitializeComponent();       
        }
    }
}

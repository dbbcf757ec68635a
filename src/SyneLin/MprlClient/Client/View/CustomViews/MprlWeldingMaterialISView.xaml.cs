/*
 * WPF user control with no code-behind logic; InitializeComponent builds its XAML-declared
 * content.
 */
using System.Windows.Controls;

namespace SyneLin.MprlClient.Client.View.CustomViews
{
    public partial class MprlWeldingMaterialISView : UserControl
    {
        public MprlWeldingMaterialISView()
        {
            InitializeComponent();
        }
    }
}

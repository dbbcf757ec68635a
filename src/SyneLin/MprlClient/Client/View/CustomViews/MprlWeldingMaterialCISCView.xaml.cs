/*
 * WPF user control with no logic of its own beyond loading its XAML-defined content.
 */
using GALVENO.UI;
using GALVENO.UI.Common;
using System.Windows.Controls;


namespace SyneLin.MprlClient.Client.View.CustomViews
{
    /// <summary>
    /// Interaction logic for MprlWeldingMaterialCISCView.xaml
    /// </summary>
    public partial class MprlWeldingMaterialCISCView : UserControl
    {
        public MprlWeldingMaterialCISCView()
        {
            // Builds the element tree described in the paired XAML file.
            InitializeComponent();
        }
    }
}

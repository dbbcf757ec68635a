/*
 * WPF user control whose constructor does nothing but load its XAML markup.
 */
using GALVENO.UI;
using GALVENO.UI.Common;
using System.Windows.Controls;


namespace SyneLin.MprlClient.Client.View.CustomViews
{
    /// <summary>
    /// Interaction logic for MprlWeldingMaterialHKGView.xaml
    /// </summary>
    public partial class MprlWeldingMaterialHKGView : UserControl
    {
        public MprlWeldingMaterialHKGView()
        {
            // Without this call the control renders empty and named elements stay null.
            InitializeComponent();
        }
    }
}

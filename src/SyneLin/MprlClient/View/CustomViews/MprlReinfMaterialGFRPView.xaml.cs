/*
 * WPF user control code-behind whose constructor only loads the layout defined in its markup.
 */
using System.Windows.Controls;

namespace SyneLin.MprlClient.View.CustomViews
{
    public partial class MprlReinfMaterialGFRPView : UserControl
    {
        public MprlReinfMaterialGFRPView()
        {
            this.InitializeComponent();
        }
    }
}

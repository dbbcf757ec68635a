/*
 * Code-behind only; the constructor loads the XAML that defines the control.
 */
using System.Windows.Controls;

namespace SyneLin.MprlView.CustomViews
{
    public partial class MprlReinfMaterialECENView : UserControl
    {
        public MprlReinfMaterialECENView()
        {
            InitializeComponent();
        }
    }
}

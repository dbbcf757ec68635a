/*
 * Code-behind with no behaviour of its own; the constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace SyneLin.MprlView.CustomViews
{
    public partial class MprlConcreteMaterialECENView : UserControl
    {
        public MprlConcreteMaterialECENView()
        {
            InitializeComponent();
        }
    }
}

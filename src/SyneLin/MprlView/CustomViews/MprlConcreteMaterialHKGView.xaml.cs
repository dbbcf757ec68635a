/*
 * Holds no logic; the constructor builds the control from its XAML.
 */
using System.Windows.Controls;

namespace SyneLin.MprlView.CustomViews
{
    public partial class MprlConcreteMaterialHKGView : UserControl
    {
        public MprlConcreteMaterialHKGView()
        {
            InitializeComponent();
        }
    }
}

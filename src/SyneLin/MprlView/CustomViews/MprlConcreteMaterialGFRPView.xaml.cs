/*
 * Code-behind whose constructor only calls InitializeComponent; the behaviour lives entirely in
 * the XAML and its bindings.
 */
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.MprlView.CustomViews
{
    public partial class MprlConcreteMaterialGFRPView : UserControl
    {
        public MprlConcreteMaterialGFRPView()
        {
            InitializeComponent();
        }
    }
}

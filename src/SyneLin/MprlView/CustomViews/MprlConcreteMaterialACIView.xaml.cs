/*
 * User control whose constructor only loads its XAML definition.
 */
using System.Windows.Controls;

namespace SyneLin.MprlView.CustomViews;
public partial class MprlConcreteMaterialACIView : UserControl
{
    public MprlConcreteMaterialACIView()
    {
        InitializeComponent();
    }
}

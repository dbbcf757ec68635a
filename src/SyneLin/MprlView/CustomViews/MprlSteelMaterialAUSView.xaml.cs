/*
 * User control whose constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace SyneLin.MprlView.CustomViews;
public partial class MprlSteelMaterialAUSView : UserControl
{   
    public MprlSteelMaterialAUSView()
    {
        InitializeComponent();
    }
}

/*
 * Code-behind only; the constructor builds the control from its XAML markup.
 */
using System.Windows.Controls;

namespace SyneLin.MprlView.CustomViews
{
    public partial class CssSquareHollowView : UserControl
    {
        public CssSquareHollowView()
        {
            InitializeComponent();
        }
    }
}

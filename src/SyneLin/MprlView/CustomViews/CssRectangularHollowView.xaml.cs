/*
 * User control with no code of its own; the constructor loads the XAML, which defines everything
 * the control shows.
 */
using System.Windows.Controls;

namespace SyneLin.MprlView.CustomViews
{
    /// <summary>
    /// Interaction logic for CssRectangularHollowView.xaml
    /// </summary>
    public partial class CssRectangularHollowView : UserControl
    {
        public CssRectangularHollowView()
        {
            InitializeComponent();
        }
    }
}

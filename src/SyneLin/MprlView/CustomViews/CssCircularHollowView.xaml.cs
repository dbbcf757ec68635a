/*
 * Code-behind whose constructor only calls InitializeComponent, so all layout and bindings come
 * from the XAML.
 */
using System.Windows.Controls;

namespace SyneLin.MprlView.CustomViews
{
    /// <summary>
    /// Interaction logic for CssCircularHollowView.xaml
    /// </summary>
    public partial class CssCircularHollowView : UserControl
    {
        public CssCircularHollowView()
        {
            InitializeComponent();
        }
    }
}

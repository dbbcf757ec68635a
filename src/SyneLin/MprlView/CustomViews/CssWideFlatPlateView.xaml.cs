/*
 * Code-behind only; all content and bindings come from the XAML it loads.
 */
using System.Windows.Controls;

namespace SyneLin.MprlView.CustomViews
{
    public partial class CssWideFlatPlateView : UserControl
    {
        public CssWideFlatPlateView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a user control whose constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace SyneLin.MprlView.CustomViews
{
    public partial class CssChannelView : UserControl
    {
        public CssChannelView()
        {
            InitializeComponent();
        }
    }
}

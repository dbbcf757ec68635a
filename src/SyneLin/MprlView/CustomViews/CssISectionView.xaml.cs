/*
 * Holds no logic beyond loading the control's XAML in the constructor.
 */
using System.Windows.Controls;

namespace SyneLin.MprlView.CustomViews
{
    public partial class CssISectionView : UserControl
    {
        public CssISectionView()
        {
            InitializeComponent();
        }
    }
}

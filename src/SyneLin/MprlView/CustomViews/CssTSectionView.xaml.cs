/*
 * Holds no logic; the constructor just loads the control's XAML.
 */
using System.Windows.Controls;

namespace SyneLin.MprlView.CustomViews
{
    public partial class CssTSectionView : UserControl
    {
        public CssTSectionView()
        {
            InitializeComponent();
        }
    }
}

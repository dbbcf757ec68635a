/*
 * WPF user control; its constructor only builds the XAML-defined content.
 */
using System.Windows.Controls;

namespace SyneLin.MprlView.CustomViews
{
    public partial class MprlConcreteMaterialAUSView : UserControl
    {
        public MprlConcreteMaterialAUSView()
        {
            InitializeComponent();
        }
    }
}

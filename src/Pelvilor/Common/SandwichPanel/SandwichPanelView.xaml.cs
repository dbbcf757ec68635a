using System.Windows.Controls;

namespace Pelvilor.Common.SandwichPanel
{
    /// <summary>
    /// Interaction logic for SandwichPanelView.xaml
    /// </summary>
    public partial class SandwichPanelView : UserControl
    {
        public SandwichPanelView()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace Pelvilor.SideRails.Views
{
    /// <summary>
    /// Interaction logic for SideRailsHomeView.xaml
    /// </summary>
    public partial class SideRailsHomeView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; this view has no code-behind logic.
        /// </summary>
        public SideRailsHomeView()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace Pelvilor.SideRails.Views
{
    /// <summary>
    /// Interaction logic for OptionsView.xaml
    /// </summary>
    public partial class OptionsView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; this view has no code-behind logic.
        /// </summary>
        public OptionsView()
        {
            InitializeComponent();            
        }
    }
}

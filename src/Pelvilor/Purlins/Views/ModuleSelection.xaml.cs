using System.Windows.Controls;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// Interaction logic for ModuleSelection.xaml
    /// </summary>
    public partial class ModuleSelection : UserControl
    {
        /// <summary>
        /// Markup only, with no code-behind logic.
        /// </summary>
        public ModuleSelection()
        {
            InitializeComponent();
        }
    }
}

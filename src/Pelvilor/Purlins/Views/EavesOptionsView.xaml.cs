using System.Windows.Controls;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// Interaction logic for EavesOptionsView.xaml
    /// </summary>
    public partial class EavesOptionsView : UserControl
    {
        /// <summary>
        /// Markup only, with no code-behind logic.
        /// </summary>
        public EavesOptionsView()
        {
            InitializeComponent();
        }
    }
}

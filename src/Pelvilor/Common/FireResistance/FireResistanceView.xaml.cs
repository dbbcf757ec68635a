using System.Windows.Controls;

namespace Pelvilor.Common.FireResistance
{
    /// <summary>
    /// Interaction logic for FireResistanceView.xaml
    /// </summary>
    public partial class FireResistanceView : UserControl
    {
        /// <summary>
        /// Creating this control always loads its XAML-defined layout; the class has no other
        /// behavior.
        /// </summary>
        public FireResistanceView()
        {
            // Must run before any named child element is accessed, since it builds them.
            InitializeComponent();
        }
    }
}

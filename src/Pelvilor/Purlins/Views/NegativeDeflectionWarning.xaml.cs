/*
 * Code-behind for a warning user control; its constructor only loads the content defined in XAML.
 */
using System.Windows.Controls;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// Interaction logic for NegativeDeflectionWarning.xaml
    /// </summary>
    public partial class NegativeDeflectionWarning : UserControl
    {
        public NegativeDeflectionWarning()
        {
            InitializeComponent();
        }
    }
}

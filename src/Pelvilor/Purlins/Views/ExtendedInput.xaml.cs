/*
 * Code-behind for a user control whose layout is defined in XAML.
 */
using System.Windows.Controls;

namespace Pelvilor.Purlins.Views
{
    public partial class ExtendedInput : UserControl
    {
        public ExtendedInput()
        {
            InitializeComponent();
        }
    }
}

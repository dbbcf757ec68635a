/*
 * Code-behind for a warning sign user control that loads its XAML and sets a dark grey foreground.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace Pelvilor.Common.SideRailsDesigner
{
    /// <summary>
    /// Interaction logic for WarrningSign.xaml
    /// </summary>
    public partial class WarrningSign : UserControl
    {
        public WarrningSign()
        {
            InitializeComponent();
            this.Foreground = new SolidColorBrush(Color.FromRgb(64, 64, 64));
        }
    }
}

/*
 * Code-behind for a WPF user control that sets the Telerik Windows8 theme and its palette colours
 * before loading its XAML. The theme and palette are process-wide static settings, so building
 * this control changes how Telerik controls styled afterwards look, not just this one.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows.Media;
using Pelvilor.Common.Scene;
using Pelvilor.Common.Universal;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;

namespace Pelvilor.Common.Universal
{
    /// <summary>
    /// Interaction logic for StrutsView.xaml
    /// </summary>
    public partial class StrutsView : UserControl
    {
        public StrutsView()
        {
            StyleManager.ApplicationTheme = new Windows8Theme();
            Windows8Palette.Palette.MainColor = Colors.White;
            // This runs before InitializeComponent, so AccentColor must resolve from
            // application-level resources; FindResource throws if the key is not found.
            Windows8Palette.Palette.AccentColor = (Color)FindResource("AccentColor");
            Windows8Palette.Palette.BasicColor = Windows8Palette.Palette.AccentColor;
            Windows8Palette.Palette.StrongColor = Colors.Black;
            Windows8Palette.Palette.MarkerColor = Colors.Black;
            Windows8Palette.Palette.ValidationColor = Colors.Red;

            InitializeComponent();
        }
    }
}

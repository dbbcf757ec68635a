/*
 * Sets the application-wide Telerik Windows8 theme and its palette colours, then builds the
 * control from its XAML. The theme and palette are set before InitializeComponent so that the
 * Telerik controls it creates pick them up. FindResource throws if no AccentColor resource is
 * reachable.
 */
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace Pelvilor.Common.Universal
{
    /// <summary>
    /// Interaction logic for MemberEditViewGeometry.xaml.
    /// </summary>
    public partial class MemberEditViewGeometry : UserControl
    {
        #region Ctor
        public MemberEditViewGeometry()
        {
            StyleManager.ApplicationTheme = new Windows8Theme();
            Windows8Palette.Palette.MainColor = Colors.White;
            Windows8Palette.Palette.AccentColor = (Color)FindResource("AccentColor");
            Windows8Palette.Palette.BasicColor = Windows8Palette.Palette.AccentColor;
            Windows8Palette.Palette.StrongColor = Colors.Black;
            Windows8Palette.Palette.MarkerColor = Colors.Black;
            Windows8Palette.Palette.ValidationColor = Colors.Red;
            this.InitializeComponent();
        }
        #endregion
    }
}

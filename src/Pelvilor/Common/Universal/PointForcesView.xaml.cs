/*
 * Code-behind for the point-force view. Before loading its XAML it sets the Telerik theme and the
 * global palette colours, taking the accent from a resource named AccentColor that must be a
 * Color, so the new look also applies to controls elsewhere.
 */
using Telerik.Windows.Controls;
using System.Windows.Media;

namespace Pelvilor.Common.Universal
{
    /// <summary>
    /// Interaction logic for PointForcesView.xaml
    /// </summary>
    public partial class PointForcesView
    {
        public PointForcesView()
        {
            StyleManager.ApplicationTheme = new Windows8Theme();
            Windows8Palette.Palette.MainColor = Colors.White;
            Windows8Palette.Palette.AccentColor = (Color)FindResource("AccentColor");
            Windows8Palette.Palette.BasicColor = Windows8Palette.Palette.AccentColor;

            Windows8Palette.Palette.StrongColor = Colors.Black;
            Windows8Palette.Palette.MarkerColor = Colors.Black;
            Windows8Palette.Palette.ValidationColor = Colors.Red;
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the struts member view. It sets the application-wide Telerik theme and palette
 * before InitializeComponent so the XAML controls use them. The accent comes from a resource named
 * AccentColor, which must be found and be a Color, or construction throws.
 */
using System.Windows;
using System.Windows.Media.Effects;
using Telerik.Windows.Controls;
using System.Windows.Media;

namespace Pelvilor.Common.Universal
{
    /// <summary>
    /// Interaction logic for StrutsMemberView.xaml
    /// </summary>
    public partial class StrutsMemberView
    {
        public StrutsMemberView()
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

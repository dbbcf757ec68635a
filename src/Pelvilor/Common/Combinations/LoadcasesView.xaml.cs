/*
 * Code-behind for the load cases user control: its constructor sets the Telerik Windows8 theme and
 * palette colours, then builds the XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using Pelvilor.DataModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Pelvilor.Common.Combinations
{
    /// <summary>
    /// Interaction logic for LoadCasesView.xaml
    /// </summary>
    public partial class LoadcasesView : UserControl
    {
        #region Constructors and destructors
        public LoadcasesView()
        {
            // StyleManager.ApplicationTheme and Windows8Palette.Palette are static, so these
            // settings reach every Telerik control in the application, not only this view. They
            // are set before InitializeComponent so the controls it creates use them. FindResource
            // throws if no AccentColor resource can be reached from this control, and the cast
            // needs that resource to be a Color.
            StyleManager.ApplicationTheme = new Windows8Theme();
            Windows8Palette.Palette.MainColor = Colors.White;
            Windows8Palette.Palette.AccentColor = (Color)FindResource("AccentColor");
            Windows8Palette.Palette.BasicColor = Windows8Palette.Palette.AccentColor;
            Windows8Palette.Palette.StrongColor = Colors.Black;
            Windows8Palette.Palette.MarkerColor = Colors.Black;
            Windows8Palette.Palette.ValidationColor = Colors.Red;

            InitializeComponent();
        }

        #endregion

        #region Private Methods
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
        #endregion
    }
}

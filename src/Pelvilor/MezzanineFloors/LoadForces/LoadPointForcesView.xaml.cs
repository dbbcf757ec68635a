/*
 * Code-behind for a load list view built from Telerik controls. The constructor sets the global
 * Telerik Windows8 theme and palette, then builds the XAML. The delete, copy and add buttons hand
 * their clicks to a LoadForcesViewModel, which must be the DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using Pelvilor.Purlins.ViewModels;
using Telerik.Windows.Controls;

namespace Pelvilor.MezzanineFloors.LoadForces
{
    /// <summary>
    /// Interaction logic for LoadPointForcesView.xaml
    /// </summary>
    public partial class LoadPointForcesView : UserControl
    {
        public LoadPointForcesView()
        {
            // The theme and palette are set before InitializeComponent, so the Telerik controls
            // created from the XAML are built with these colours. StyleManager.ApplicationTheme is
            // application-wide and affects other views as well.
            StyleManager.ApplicationTheme = new Windows8Theme();
            Windows8Palette.Palette.MainColor = System.Windows.Media.Colors.White;
            // This runs before InitializeComponent, so the control has no resources of its own
            // yet. "AccentColor" must therefore resolve from application resources, or
            // FindResource throws.
            Windows8Palette.Palette.AccentColor = (System.Windows.Media.Color)FindResource("AccentColor");
            Windows8Palette.Palette.BasicColor = Windows8Palette.Palette.AccentColor;
            Windows8Palette.Palette.StrongColor = System.Windows.Media.Colors.Black;
            Windows8Palette.Palette.MarkerColor = System.Windows.Media.Colors.Black;
            Windows8Palette.Palette.ValidationColor = System.Windows.Media.Colors.Red;


            InitializeComponent();
        }
        private void RadButton_ClickDelete(object sender, RoutedEventArgs e)
        {
            (DataContext as LoadForcesViewModel).OnClickDelete();
        }
        private void RadButton_ClickCopy(object sender, RoutedEventArgs e)
        {
            (DataContext as LoadForcesViewModel).OnClickCopy();
        }
        /// <summary>
        /// The "add combination" button calls OnClickAdd.
        /// </summary>
        private void RadButton_ClickAddCombination(object sender, RoutedEventArgs e)
        {
            (DataContext as LoadForcesViewModel).OnClickAdd();
        }
    }
}

/*
 * Wall variant of the member point-force view. It sets the same global Telerik theme and palette
 * before InitializeComponent, which needs AccentColor to resolve as a Color. Its delete, copy and
 * add buttons call the matching methods on the MemberEditViewModel.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Pelvilor.DataModel;
using Telerik.Windows.Controls;

namespace Pelvilor.Common.Universal
{
    /// <summary>
    /// Interaction logic for PointForcesMemberViewWall.xaml
    /// </summary>
    public partial class PointForcesMemberViewWall
    {
        public PointForcesMemberViewWall()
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
        /// <summary>
        /// With a null DataContext or one of another type, the cast yields null and the click
        /// throws a NullReferenceException.
        /// </summary>
        private void RadButton_ClickDelete(object sender, RoutedEventArgs e)
        {
            (DataContext as MemberEditViewModel).OnClickDelete();
        }
        private void RadButton_ClickCopy(object sender, RoutedEventArgs e)
        {
            (DataContext as MemberEditViewModel).OnClickCopy();
        }

        private void RadButton_ClickAddCombination(object sender, RoutedEventArgs e)
        {
            (DataContext as MemberEditViewModel).OnClickAdd();
        }

    }
}

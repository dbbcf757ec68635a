/*
 * Sets the application-wide Telerik Windows8 theme and palette colours, then loads the control's
 * XAML.
 */
using System.Windows.Controls;

using Telerik.Windows.Controls;

namespace Pelvilor.Common.Combinations
{
  /// <summary>
  /// Interaction logic for CombinationStructureView.xaml
  /// </summary>
  public partial class CombinationStructureView : UserControl
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CombinationStructureView"/> class.
    /// </summary>
    public CombinationStructureView()
    {
      // The theme and palette are static and process-wide, so constructing this control restyles
      // every Telerik control. They are set before InitializeComponent so that the controls it
      // creates use them. FindResource throws if "AccentColor" cannot be resolved.
      StyleManager.ApplicationTheme = new Windows8Theme();
      Windows8Palette.Palette.MainColor = System.Windows.Media.Colors.White;
      Windows8Palette.Palette.AccentColor = (System.Windows.Media.Color)this.FindResource("AccentColor");
      Windows8Palette.Palette.BasicColor = Windows8Palette.Palette.AccentColor;
      Windows8Palette.Palette.StrongColor = System.Windows.Media.Colors.Black;
      Windows8Palette.Palette.MarkerColor = System.Windows.Media.Colors.Black;
      Windows8Palette.Palette.ValidationColor = System.Windows.Media.Colors.Red;

      InitializeComponent();
    }
  }
}

/*
 * Code-behind for the side rails home view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Pelvilor.SideRails.Views
{
  public partial class SideRailsHomeView : UserControl
  {
    public SideRailsHomeView()
    {
      InitializeComponent();
    }
  }
}

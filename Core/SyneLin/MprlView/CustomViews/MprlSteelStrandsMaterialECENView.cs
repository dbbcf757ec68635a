using System.Windows.Controls;
using SyneLin.MprlClient.View;

namespace SyneLin.MprlView.CustomViews
{
  /// <summary>
  /// The view of a library element that the property presenter factory gives:
  /// the plainest editor of its values.
  /// </summary>
  public class MprlSteelStrandsMaterialECENView : UserControl
  {
    public MprlSteelStrandsMaterialECENView()
    {
      Content = new ElementPropertiesPanel();
    }
  }
}

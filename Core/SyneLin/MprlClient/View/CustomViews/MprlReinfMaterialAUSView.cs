using System.Windows.Controls;
using SyneLin.MprlClient.View;

namespace SyneLin.MprlClient.View.CustomViews
{
  /// <summary>
  /// The view of a library element that the property presenter factory gives:
  /// the plainest editor of its values.
  /// </summary>
  public class MprlReinfMaterialAUSView : UserControl
  {
    public MprlReinfMaterialAUSView()
    {
      Content = new ElementPropertiesPanel();
    }
  }
}

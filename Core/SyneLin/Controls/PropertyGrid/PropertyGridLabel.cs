using System.Windows.Controls;

namespace SyneLin.Controls.PropertyGrid
{
  /// <summary>
  /// The label of a property in the property grid.
  /// </summary>
  public class PropertyGridLabel : TextBlock
  {
    public PropertyGridLabel(string text)
    {
      Text = text;
    }
  }
}

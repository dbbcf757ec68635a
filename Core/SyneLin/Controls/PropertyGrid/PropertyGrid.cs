using System.Windows.Controls;

namespace SyneLin.Controls.PropertyGrid
{
  /// <summary>
  /// Lists the properties it is given (its items).
  /// </summary>
  public class PropertyGrid : ItemsControl
  {
  }
}

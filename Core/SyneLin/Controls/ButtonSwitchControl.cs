using System.Windows.Controls;

namespace SyneLin.Controls
{
  /// <summary>
  /// A choice of one of its items, each shown as an entry of a list.
  /// </summary>
  public class ButtonSwitchControl : ListBox
  {
  }
}

using System.Windows.Controls;

namespace GALVENO.UI.Common
{
  /// <summary>
  /// A text that can be edited in place: a text box.
  /// </summary>
  public class EditableTextBlockControl : TextBox
  {
  }
}

using System.Windows.Controls;

namespace GALVENO.UI.Common
{
  /// <summary>
  /// A text that can be edited in place (no file of the first commit holds this control): a text box.
  /// </summary>
  public class EditableTextBlockControl : TextBox
  {
  }
}

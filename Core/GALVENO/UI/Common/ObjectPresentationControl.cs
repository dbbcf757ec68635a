using System.Windows.Controls;

namespace GALVENO.UI.Common
{
  /// <summary>
  /// Base of the controls that present an object for editing.
  /// </summary>
  public class ObjectPresentationControl : UserControl
  {
  }
}

using System;
using System.Windows.Controls;

namespace GALVENO.UI.Common
{
  /// <summary>
  /// Gives the control that edits an object of a kind; null when the kind has none.
  /// </summary>
  public interface IPropertyPresenterFactory
  {
    Control Resolve(Type type);
  }
}

using System.Windows.Controls;

namespace SyneLin.Controls.PropertyGrid
{
  /// <summary>
  /// The editor of a property's value in the property grid, beside the property's label.
  /// </summary>
  public abstract class ValueEditorBase : ContentControl
  {
    protected ValueEditorBase(PropertyGridLabel label, IPropertyGridItem property)
    {
      Label = label;
      Property = property;
    }

    public PropertyGridLabel Label { get; }

    public IPropertyGridItem Property { get; }
  }
}

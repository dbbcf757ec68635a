namespace SyneLin.Controls.PropertyGrid
{
  /// <summary>
  /// A property that makes its own editor in the property grid.
  /// </summary>
  public interface IPropertyGridEditorService
  {
    ValueEditorBase CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label);
  }
}

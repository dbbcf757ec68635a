using System.Windows.Controls;

namespace SyneLin.Controls.PropertyGrid
{
  /// <summary>
  /// Edits a property by a choice of the items it offers; the chosen item is the property's value.
  /// </summary>
  public class UserDefinedComboEditor : ValueEditorBase
  {
    protected ComboBox myCombo;

    public UserDefinedComboEditor(PropertyGridLabel label, IPropertyGridItem property) : base(label, property)
    {
      myCombo = new ComboBox { ItemsSource = property.Items, SelectedItem = property.Value };
      myCombo.SelectionChanged += (s, e) => property.Value = myCombo.SelectedItem;
      Content = myCombo;
    }
  }
}

using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PrideZa.DataAccess;

namespace SyneLin.MprlClient.View
{
  /// <summary>
  /// The plainest editor of a library element, which the element views host: a labelled field for
  /// each value of its data context (and of its dimensions and characteristics) that can be written
  /// back, bound to it; a check box for a flag, a list for a choice, a text box else.
  /// </summary>
  public class ElementPropertiesPanel : UserControl
  {
    public ElementPropertiesPanel()
    {
      DataContextChanged += (s, e) => Build(e.NewValue);
    }

    private void Build(object element)
    {
      var grid = new Grid();
      grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
      grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
      if (element != null)
      {
        Add(grid, "Name", element, nameof(SyneLin.MprlModel.IMprlElement.Name), new TextBox());
        foreach (var column in CSVParser.ValueColumns(element).Where(c => c.Property.Name != nameof(SyneLin.MprlModel.IMprlElement.Name)))
        {
          System.Type type = column.Property.PropertyType;
          Control field = type == typeof(bool) ? new CheckBox()
            : type.IsEnum ? new ComboBox { ItemsSource = System.Enum.GetValues(type) }
            : new TextBox();
          Add(grid, column.Name, column.Owner, column.Property.Name, field);
        }
      }
      Content = new ScrollViewer { Content = grid, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
    }

    private static void Add(Grid grid, string label, object source, string path, Control field)
    {
      if (source.GetType().GetProperty(path) == null)
      {
        return;
      }
      int row = grid.RowDefinitions.Count;
      grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
      var text = new TextBlock { Text = label, Margin = new Thickness(4, 2, 4, 2) };
      DependencyProperty target = field is CheckBox ? CheckBox.IsCheckedProperty : field is ComboBox ? ComboBox.SelectedItemProperty : TextBox.TextProperty;
      field.SetBinding(target, new Binding(path) { Source = source, Mode = BindingMode.TwoWay });
      field.Margin = new Thickness(4, 2, 4, 2);
      Grid.SetRow(text, row);
      Grid.SetRow(field, row);
      Grid.SetColumn(field, 1);
      grid.Children.Add(text);
      grid.Children.Add(field);
    }
  }
}

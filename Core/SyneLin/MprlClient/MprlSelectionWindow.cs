using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SyneLin.MprlModel;

namespace SyneLin.MprlClient
{
  /// <summary>
  /// The client's selection window, in its plainest form: the
  /// tables on the left, the chosen table's elements on the right, OK and Cancel.
  /// </summary>
  public class MprlSelectionWindow : Window
  {
    private readonly ListBox elements = new ListBox { DisplayMemberPath = nameof(IMprlElementHeader.Name), MinWidth = 200 };

    public MprlSelectionWindow(IStorage storage, IMprlFilter filter, IMprlElementHeader selected)
    {
      Title = SyneLin.MprlManager.Properties.Resources.MprlManagerName;
      Width = 600;
      Height = 450;
      var tables = new ListBox { DisplayMemberPath = nameof(DatabaseTableDescription.TableName), MinWidth = 200, ItemsSource = storage.GetDatabaseTree(filter) };
      tables.SelectionChanged += (s, e) => elements.ItemsSource = tables.SelectedItem is DatabaseTableDescription table ? storage.GetTable(table.TableUniqueID) : null;
      tables.SelectedItem = tables.Items.OfType<DatabaseTableDescription>().FirstOrDefault(t => t.TableUniqueID == selected?.DatabaseTableUniqueId);
      elements.SelectedItem = elements.Items.OfType<IMprlElementHeader>().FirstOrDefault(h => h.UniqueElementId == selected?.UniqueElementId);

      var ok = new Button { Content = "OK", IsDefault = true, Width = 80, Margin = new Thickness(4) };
      ok.Click += (s, e) => DialogResult = SelectedHeader != null;
      var cancel = new Button { Content = "Cancel", IsCancel = true, Width = 80, Margin = new Thickness(4) };
      var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
      buttons.Children.Add(ok);
      buttons.Children.Add(cancel);

      var lists = new DockPanel();
      DockPanel.SetDock(tables, Dock.Left);
      lists.Children.Add(tables);
      lists.Children.Add(elements);
      var root = new DockPanel();
      DockPanel.SetDock(buttons, Dock.Bottom);
      root.Children.Add(buttons);
      root.Children.Add(lists);
      Content = root;
    }

    public IMprlElementHeader SelectedHeader => elements.SelectedItem as IMprlElementHeader;
  }
}

using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using SyneLin.MprlModel;

namespace SyneLin.MprlClient.ViewModel
{
  /// <summary>
  /// An item of the library tree: its name, level and children, and the description of the table it
  /// stands for (a container's or a group's first table).
  /// </summary>
  public class TreeItemVM : ObservableObject
  {
    private string name;
    private DatabaseTableDescription tag;
    private bool isExpanded;
    private bool isSelected;

    public TreeItemVM(string name, Level level, DatabaseTableDescription tag)
    {
      this.name = name;
      Level = level;
      this.tag = tag;
    }

    public string Name
    {
      get => name;
      set => SetProperty(ref name, value);
    }

    public Level Level { get; }

    public DatabaseTableDescription Tag
    {
      get => tag;
      set => SetProperty(ref tag, value);
    }

    public ObservableCollection<TreeItemVM> Children { get; } = new ObservableCollection<TreeItemVM>();

    public bool IsExpanded
    {
      get => isExpanded;
      set => SetProperty(ref isExpanded, value);
    }

    public bool IsSelected
    {
      get => isSelected;
      set => SetProperty(ref isSelected, value);
    }

    public override string ToString() => Name;
  }
}

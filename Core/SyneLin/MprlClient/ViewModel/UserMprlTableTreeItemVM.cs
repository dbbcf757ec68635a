using PrideZa.UserMprl.Infrastructure.Entities;

namespace SyneLin.MprlClient.ViewModel
{
  /// <summary>
  /// A table of the user database, in the library tree.
  /// </summary>
  public class UserMprlTableTreeItemVM : TreeItemVM
  {
    public UserMprlTableTreeItemVM(Table table)
      : base(table.Name, Level.Table, null)
    {
      Table = table;
    }

    public Table Table { get; }
  }
}

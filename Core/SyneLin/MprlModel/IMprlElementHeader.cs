using System;

namespace SyneLin.MprlModel
{
  /// <summary>
  /// The header of a library element: its name, table and id, listed in the header tables.
  /// </summary>
  public interface IMprlElementHeader
  {
    string Name { get; set; }
    Guid DatabaseTableUniqueId { get; set; }
    Guid UniqueElementId { get; set; }
    TableContainerType ElementTableType { get; set; }
    EfTableType DatabaseTableType { get; set; }

    void RaisePropertyChanged(string name);
  }
}

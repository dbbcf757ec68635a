using System;

namespace SyneLin.MprlModel
{
  /// <summary>
  /// One table of a store's tree: its name and id, its group and container, its code, and whether it
  /// is a user's table; a manufacturer's table names its manufacturer and catalogue version.
  /// </summary>
  public class DatabaseTableDescription
  {
    public string TableName { get; set; }

    public Guid TableUniqueID { get; set; }

    public string GroupName { get; set; }

    public Guid TableGroupID { get; set; }

    public TableContainerType ContainerType { get; set; }

    public CI.CountryCode CountryCode { get; set; }

    public bool UserTable { get; set; }

    public string Manufacturer { get; set; }

    public string CatalogVersion { get; set; }
  }
}

namespace SyneLin.MprlModel.StorageManager
{
  /// <summary>
  /// The kinds of library stores (Meta: the main store of the model's containers). Xml is the XmlFile kind, MprlStorageAggregate the MultiStorage kind,
  /// under the names other files use.
  /// </summary>
  public enum StorageType
  {
    Memory = 0,
    Perst = 1,
    BuiltinFile = 2,
    XmlFile = 3,
    Xml = XmlFile,
    XamlUserTable = 4,
    User = XamlUserTable,
    UserMprlDbJson = 5,
    Manufacturers = 6,
    MultiStorage = 7,
    MprlStorageAggregate = MultiStorage,
    Meta = 8,
    /// <summary>The library's database file; as the Perst kind, its stand-in reads the built-in library's XML file.</summary>
    SQLITE = 9,
  }
}

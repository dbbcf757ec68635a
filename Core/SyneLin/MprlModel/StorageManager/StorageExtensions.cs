using SyneLin.MprlModel.Tables.Access.Xml;

namespace SyneLin.MprlModel.StorageManager
{
  public static class StorageExtensions
  {
    /// <summary>
    /// Whether the store is a library kept in an XML file (the built-in one, another file, or the
    /// user's tables), which takes new tables and elements.
    /// </summary>
    public static bool IsStorageXamlOrUserXaml(this IStorage storage)
    {
      return storage is XamlStorage
        && (storage.StorageType == StorageType.XmlFile || storage.StorageType == StorageType.BuiltinFile || storage.StorageType == StorageType.XamlUserTable);
    }
  }
}

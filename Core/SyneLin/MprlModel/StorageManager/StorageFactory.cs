using System.Collections.Generic;
using PrideZa.MprlModelManufacturers;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.MprlService.ConversionTable;

namespace SyneLin.MprlModel.StorageManager
{
  /// <summary>
  /// Opens the library's stores, each kind and file once: a manufacturer's catalogues from their JSON
  /// folder, every other kind from its XML file (one without a file starts empty). The Perst kind, a
  /// database engine that no registry serves, reads the built-in library's XML file as the built-in
  /// kind does.
  /// </summary>
  public class StorageFactory
  {
    private readonly Dictionary<(StorageType, string), IStorage> storages = new Dictionary<(StorageType, string), IStorage>();

    public static StorageFactory Instance { get; } = new StorageFactory();

    /// <summary>
    /// The store of that kind at that path (the kind's default when null), read when first asked for.
    /// </summary>
    public IStorage GetStorage(StorageType storageType, string path, IMprlConversionTablesIndex conversionTables)
    {
      path ??= StorageManager.DefaultPath(storageType);
      if (!storages.TryGetValue((storageType, path), out IStorage storage))
      {
        storage = storageType == StorageType.Manufacturers
          ? new JsonStorage { Path = path }
          : new XamlStorage(storageType == StorageType.UserMprlDbJson ? StorageType.XamlUserTable : storageType, path) { ConversionTables = conversionTables };
        storage.Load();
        storages[(storageType, path)] = storage;
      }
      return storage;
    }

    /// <summary>
    /// Closes every store opened here; the next ask opens it anew.
    /// </summary>
    public void CloseAll()
    {
      foreach (IStorage storage in storages.Values)
        storage.Close();
      storages.Clear();
    }
  }
}

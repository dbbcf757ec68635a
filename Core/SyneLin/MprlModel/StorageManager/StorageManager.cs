using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.MPRL.MprlModel_v2.Storage;
using SyneLin.MprlService.ConversionTable;

namespace SyneLin.MprlModel.StorageManager
{
  /// <summary>
  /// Gives the library's stores together and where each kind is kept: the built-in library beside the
  /// program (the in-memory kind reads it too), the user's tables and the manufacturers' catalogues in
  /// the user's local application data.
  /// </summary>
  public class StorageManager
  {
    public static StorageManager Instance { get; } = new StorageManager();

    /// <summary>
    /// The kind of store that a library manager made without one reads.
    /// </summary>
    public static StorageType DefaultStorageType { get; set; }

    public static string DefaultPath(StorageType storageType)
    {
      string userFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYNELIN_MPRL");
      switch (storageType)
      {
        case StorageType.BuiltinFile:
        case StorageType.Perst:
        case StorageType.SQLITE:
        case StorageType.Memory:
          return Path.Combine(AppContext.BaseDirectory, "MPRLData.xml");
        case StorageType.XamlUserTable:
        case StorageType.UserMprlDbJson:
          return Path.Combine(userFolder, SyneLin.MprlService.Properties.Settings.Default.XamlMprlUserTablesFileName);
        case StorageType.Manufacturers:
          return Path.Combine(userFolder, "Vendors");
      }
      return null;
    }

    /// <summary>
    /// The stores of those kinds (each at its path, or its kind's default when null) as one.
    /// </summary>
    public IStorage GetMprlStoragesAggregate(Dictionary<StorageType, string> storages, IMprlConversionTablesIndex conversionTables)
    {
      return new MprlStorageAggregate(storages.Select(s => StorageFactory.Instance.GetStorage(s.Key, s.Value, conversionTables)));
    }

    /// <summary>
    /// The store of that kind at that path, or at its default place.
    /// </summary>
    public IStorage GetStorageByType(StorageType storageType, string path = null, IMprlConversionTablesIndex conversionTables = null)
    {
      return StorageFactory.Instance.GetStorage(storageType, path, conversionTables);
    }

    public void CloseAll()
    {
      StorageFactory.Instance.CloseAll();
    }
  }
}

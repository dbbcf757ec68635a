using System.Collections.Generic;
using System.Windows;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;

namespace SyneLin.MprlClient
{
  /// <summary>
  /// The library's client: the stores it reads (its own kind and a second one, as one) and the element
  /// header the user has selected.
  /// </summary>
  public class MprlClient
  {
    public MprlClient(StorageType storageType, string storagePath, StorageType secondStorageType, string secondStoragePath)
    {
      var storages = new Dictionary<StorageType, string> { [storageType] = storagePath };
      storages.TryAdd(secondStorageType, secondStoragePath);
      Storage = StorageManager.Instance.GetMprlStoragesAggregate(storages, null);
    }

    public IStorage Storage { get; }

    public IMprlElementHeader SelectedItem { get; private set; }

    /// <summary>
    /// The element to show: it is the selection until the user picks another.
    /// </summary>
    public void ShowMprl(IMprlElementHeader header)
    {
      SelectedItem = header;
    }

    /// <summary>
    /// Lets the user pick an element of the tables the filter lets through; a confirmed pick becomes
    /// the selection.
    /// </summary>
    public void ShowSelectableMpr(IMprlFilter filter, Window parentWnd)
    {
      var window = new MprlSelectionWindow(Storage, filter, SelectedItem) { Owner = parentWnd };
      if (window.ShowDialog() == true)
        SelectedItem = window.SelectedHeader;
    }

    /// <summary>ShowSelectableMpr under the name other callers give it.</summary>
    public void ShowDialog(IMprlFilter filter, Window parentWnd) => ShowSelectableMpr(filter, parentWnd);
  }
}

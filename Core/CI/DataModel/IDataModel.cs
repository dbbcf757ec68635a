using System;
using System.Collections.Generic;

namespace CI.DataModel
{
  /// <summary>
  /// The items a view shows. Items added, updated and deleted are told to the presenters on Notify;
  /// each event's sender is the list of the items it concerns.
  /// </summary>
  public interface IDataModel
  {
    event EventHandler DataModelUpdated;

    event EventHandler DataModelCreated;

    event EventHandler DataModelDeleted;

    event EventHandler DataModelVisiblityChanged;

    List<IModelItem> DataCollection { get; }

    List<IModelItem> DeletedDataList { get; }

    void AddDataElement(IModelItem item);

    void UpdateDataElement(IModelItem item);

    void RemoveDataElements(IEnumerable<IModelItem> items);

    void Notify();
  }
}

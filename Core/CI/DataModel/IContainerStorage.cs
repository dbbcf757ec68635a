using System;
using System.Collections.Generic;

namespace CI.DataModel
{
  /// <summary>
  /// The containers of a model, one for each kind of item, changed inside transactions.
  /// </summary>
  public interface IContainerStorage
  {
    /// <summary>The containers by the GUID of the kind of item they hold.</summary>
    IDictionary<Guid, object> Containers { get; }

    void BeginTransaction(TransactionType type = TransactionType.Write);

    void EndTransaction();

    IContainer<T> GetContainer<T>() where T : class;

    bool TryGetContainer<T>(out IContainer<T> container) where T : class;

    /// <summary>The container of the kind with that GUID.</summary>
    IContainer GetContainer(Guid containerType);
  }
}

using System;
using System.Collections.Generic;

namespace CI.DataModel
{
  /// <summary>
  /// Holds one container per item kind. An item is stored under the interface it was created as,
  /// so GetContainer&lt;IMember1D&gt; gives the members.
  /// </summary>
  public class ContainerStorage : IContainerStorage
  {
    private readonly Dictionary<Type, object> containers = new Dictionary<Type, object>();

    public TransactionType? Transaction { get; private set; }

    public void BeginTransaction(TransactionType type = TransactionType.Write)
    {
      Transaction = type;
    }

    public void EndTransaction()
    {
      Transaction = null;
    }

    /// <summary>
    /// The container of the kind; an empty one when nothing of that kind was added yet.
    /// </summary>
    public IContainer<T> GetContainer<T>()
    {
      return GetOrAdd<T>();
    }

    /// <summary>
    /// False when nothing of that kind was ever added.
    /// </summary>
    public bool TryGetContainer<T>(out IContainer<T> container)
    {
      bool found = containers.TryGetValue(typeof(T), out object value);
      container = found ? (IContainer<T>)value : null;
      return found;
    }

    public T Add<T>(T item)
    {
      GetOrAdd<T>().Add(item);
      return item;
    }

    public void Clear()
    {
      containers.Clear();
    }

    private Container<T> GetOrAdd<T>()
    {
      if (!containers.TryGetValue(typeof(T), out object value))
      {
        value = new Container<T>();
        containers.Add(typeof(T), value);
      }
      return (Container<T>)value;
    }
  }
}

using System;
using System.Collections.Generic;
using System.Linq;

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

    public IDictionary<Guid, object> Containers => containers.ToDictionary(c => c.Key.GUID, c => c.Value);

    /// <summary>
    /// The container of the kind; an empty one when nothing of that kind was added yet.
    /// </summary>
    public IContainer<T> GetContainer<T>() where T : class
    {
      return GetOrAdd<T>();
    }

    /// <summary>
    /// False when nothing of that kind was ever added.
    /// </summary>
    public bool TryGetContainer<T>(out IContainer<T> container) where T : class
    {
      bool found = containers.TryGetValue(typeof(T), out object value);
      container = found ? (IContainer<T>)value : null;
      return found;
    }

    /// <summary>
    /// The container of the kind with that GUID; null when nothing of that kind was added yet.
    /// </summary>
    public IContainer GetContainer(Guid containerType)
    {
      return containers.FirstOrDefault(c => c.Key.GUID == containerType).Value as IContainer;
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

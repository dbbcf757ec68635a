using System.Collections.Generic;

namespace CI.DataModel
{
  /// <summary>
  /// The items of one kind in a model, in the order they were added, reachable by Id.
  /// </summary>
  public interface IContainer<T> : IEnumerable<T>
  {
    int Count { get; }

    IDictionary<int, T> GetElements();

    /// <summary>The items by Id (GetElements).</summary>
    IDictionary<int, T> Items => GetElements();

    /// <summary>Set while the container's items are not to be edited.</summary>
    bool Locked { get; set; }

    void Add(T item);

    /// <summary>Removes all the items.</summary>
    void RemoveContainedIds();
  }
}

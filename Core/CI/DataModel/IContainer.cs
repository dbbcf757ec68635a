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
  }
}

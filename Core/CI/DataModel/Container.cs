using System.Collections;
using System.Collections.Generic;

namespace CI.DataModel
{
  /// <summary>
  /// A container of model items. An item added with Id 0 gets the next free Id (1, 2, ...); an item
  /// that already has an Id keeps it, and a later one with the same Id replaces it.
  /// </summary>
  public class Container<T> : IContainer<T>
  {
    private readonly Dictionary<int, T> elements = new Dictionary<int, T>();
    private readonly List<T> order = new List<T>();
    private int maxId;

    public int Count => order.Count;

    public bool Locked { get; set; }

    public void RemoveContainedIds()
    {
      elements.Clear();
      order.Clear();
    }

    public void Add(T item)
    {
      int id = 0;
      if (item is IModelItem modelItem)
      {
        if (modelItem.Id == 0)
        {
          modelItem.Id = NextId();
        }
        id = modelItem.Id;
      }
      else
      {
        id = NextId();
      }

      if (id > maxId)
      {
        maxId = id;
      }
      if (elements.TryGetValue(id, out T old))
      {
        order[order.IndexOf(old)] = item;
      }
      else
      {
        order.Add(item);
      }
      elements[id] = item;
    }

    public IDictionary<int, T> GetElements()
    {
      return elements;
    }

    public IEnumerator<T> GetEnumerator()
    {
      return order.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    private int NextId()
    {
      return maxId + 1;
    }
  }
}

using System.Collections;
using System.Collections.Generic;

namespace CI.DataModel
{
  /// <summary>
  /// A container of model items. An item added with Id 0 gets the next free Id (1, 2, ...); an item
  /// that already has an Id keeps it, and a later one with the same Id replaces it. A container made
  /// over a map keeps its items in that map, so the map's owner sees each change.
  /// </summary>
  public class Container<T> : IContainer<T>, IContainer
  {
    private readonly IDictionary<int, T> elements;
    private int maxId;

    public Container()
    {
      elements = new Dictionary<int, T>();
    }

    public Container(int id, IDictionary<int, T> elements)
    {
      ContainerId = id;
      this.elements = elements;
    }

    /// <summary>The container's own Id, given by its owner.</summary>
    public int ContainerId { get; }

    public int Count => elements.Count;

    public bool Locked { get; set; }

    public HashSet<int> ChangedObjectData { get; set; }

    public void RemoveContainedIds()
    {
      elements.Clear();
    }

    public void Clear()
    {
      elements.Clear();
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
      AddWithId(item, id);
    }

    public void AddWithId(T item, int id)
    {
      if (id > maxId)
      {
        maxId = id;
      }
      elements[id] = item;
      ChangedObjectData?.Add(id);
    }

    void IContainer.AddWithId(object item, int id)
    {
      AddWithId((T)item, id);
    }

    public IEnumerable<KeyValuePair<int, object>> GetEntries()
    {
      foreach (KeyValuePair<int, T> pair in elements)
      {
        yield return new KeyValuePair<int, object>(pair.Key, pair.Value);
      }
    }

    public IDictionary<int, T> GetElements()
    {
      return elements;
    }

    public IEnumerator<T> GetEnumerator()
    {
      return elements.Values.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    private int NextId()
    {
      foreach (int key in elements.Keys)
      {
        if (key > maxId)
        {
          maxId = key;
        }
      }
      return maxId + 1;
    }
  }
}

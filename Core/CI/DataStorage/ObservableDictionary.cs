using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace CI.DataStorage
{
  /// <summary>
  /// A dictionary that tells each change: an added entry (Add, the key-value pair), a removed one
  /// (Remove), a replaced value (Replace, the new and the old pair) and a clearing (Reset). Made over
  /// a dictionary, it keeps its entries in that one.
  /// </summary>
  public class ObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyCollectionChanged
  {
    private readonly IDictionary<TKey, TValue> items;

    public ObservableDictionary()
      : this(new Dictionary<TKey, TValue>())
    {
    }

    public ObservableDictionary(IDictionary<TKey, TValue> items)
    {
      this.items = items;
    }

    public event NotifyCollectionChangedEventHandler CollectionChanged;

    public TValue this[TKey key]
    {
      get => items[key];
      set
      {
        if (items.TryGetValue(key, out TValue old))
        {
          items[key] = value;
          OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, new KeyValuePair<TKey, TValue>(key, value), new KeyValuePair<TKey, TValue>(key, old)));
        }
        else
        {
          Add(key, value);
        }
      }
    }

    public ICollection<TKey> Keys => items.Keys;

    public ICollection<TValue> Values => items.Values;

    public int Count => items.Count;

    public bool IsReadOnly => false;

    public void Add(TKey key, TValue value)
    {
      items.Add(key, value);
      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new KeyValuePair<TKey, TValue>(key, value)));
    }

    public void Add(KeyValuePair<TKey, TValue> item)
    {
      Add(item.Key, item.Value);
    }

    public bool Remove(TKey key)
    {
      if (!items.TryGetValue(key, out TValue old))
      {
        return false;
      }
      items.Remove(key);
      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, new KeyValuePair<TKey, TValue>(key, old)));
      return true;
    }

    public bool Remove(KeyValuePair<TKey, TValue> item)
    {
      return items.Contains(item) && Remove(item.Key);
    }

    public void Clear()
    {
      items.Clear();
      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    public bool ContainsKey(TKey key) => items.ContainsKey(key);

    public bool Contains(KeyValuePair<TKey, TValue> item) => items.Contains(item);

    public bool TryGetValue(TKey key, out TValue value) => items.TryGetValue(key, out value);

    public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => items.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
      CollectionChanged?.Invoke(this, e);
    }
  }
}

namespace CI.DataStorage
{
  /// <summary>
  /// The map a persistent container keeps its items in, by Id: it tells each change, so the items
  /// stored can follow the model's ones.
  /// </summary>
  public class PersistentMapImpl<TKey, TValue> : ObservableDictionary<TKey, TValue>
  {
  }
}

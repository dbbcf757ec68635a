using System;
using System.Collections.Generic;

namespace CI
{
  /// <summary>
  /// Picking the element with the smallest key from a sequence.
  /// </summary>
  public static class EnumerableExtension
  {
    /// <summary>
    /// The first element whose key is the smallest, or default when the sequence is empty.
    /// </summary>
    public static T MinByOrDefault<T, TKey>(this IEnumerable<T> source, Func<T, TKey> selector)
    {
      Comparer<TKey> comparer = Comparer<TKey>.Default;
      T best = default;
      TKey bestKey = default;
      bool any = false;
      foreach (T item in source)
      {
        TKey key = selector(item);
        if (!any || comparer.Compare(key, bestKey) < 0)
        {
          best = item;
          bestKey = key;
          any = true;
        }
      }
      return best;
    }
  }
}

using System;
using System.Collections.Generic;

namespace SyneLin.WsCommon
{
  /// <summary>
  /// List's Exists for any collection, such as a dictionary's values.
  /// </summary>
  public static class CollectionExtensions
  {
    public static bool Exists<T>(this IEnumerable<T> items, Predicate<T> match)
    {
      foreach (T item in items)
      {
        if (match(item))
        {
          return true;
        }
      }

      return false;
    }
  }
}

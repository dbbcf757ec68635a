using System;
using System.Collections.Generic;
using System.Linq;

namespace CI
{
  /// <summary>
  /// Comparisons of doubles within a given precision.
  /// </summary>
  public static class Extension
  {
    /// <summary>
    /// True when value is no farther from zero than precision (1e-10 when not given).
    /// </summary>
    public static bool IsZero(this double value, double precision = 1e-10)
    {
      return Math.Abs(value) <= precision;
    }

    /// <summary>
    /// True when value is no farther from zero than precision.
    /// </summary>
    public static bool IsZero(this float value, float precision)
    {
      return Math.Abs(value) <= precision;
    }

    /// <summary>The item as the one element of an array.</summary>
    public static T[] AsArray<T>(this T item) => new[] { item };

    /// <summary>
    /// True when the selector gives all items one value (or there is at most one item).
    /// </summary>
    public static bool AllEqual<T, TKey>(this IEnumerable<T> items, Func<T, TKey> selector)
    {
      return items.Select(selector).Distinct().Take(2).Count() <= 1;
    }

    /// <summary>
    /// True when value is zero within 1e-10.
    /// </summary>
    public static bool IsEqual(this double value)
    {
      return value.IsZero();
    }

    /// <summary>
    /// True when the two values differ by no more than precision (1e-10 when not given).
    /// </summary>
    public static bool IsEqual(this double value, double other, double precision = 1e-10)
    {
      return Math.Abs(value - other) <= precision;
    }

    /// <summary>
    /// True when the two values differ by no more than precision.
    /// </summary>
    public static bool IsEqual(this float value, float other, float precision)
    {
      return Math.Abs(value - other) <= precision;
    }

    /// <summary>
    /// True when value is below other by more than precision.
    /// </summary>
    public static bool IsLesser(this double value, double other, double precision = 1e-10)
    {
      return value < other - precision;
    }

    /// <summary>
    /// True when value is above other by more than precision.
    /// </summary>
    public static bool IsGreater(this double value, double other, double precision = 1e-10)
    {
      return value > other + precision;
    }

    /// <summary>
    /// True when value is below other, or equal to it within precision.
    /// </summary>
    public static bool IsLesserOrEqual(this double value, double other, double precision)
    {
      return value <= other + precision;
    }

    /// <summary>
    /// True when value is above other, or equal to it within precision.
    /// </summary>
    public static bool IsGreaterOrEqual(this double value, double other, double precision = 1e-10)
    {
      return value >= other - precision;
    }

    /// <summary>
    /// The items of all the groups, group after group.
    /// </summary>
    public static IEnumerable<T> Flatten<TKey, T>(this IEnumerable<System.Linq.IGrouping<TKey, T>> groups)
    {
      foreach (System.Linq.IGrouping<TKey, T> group in groups)
      {
        foreach (T item in group)
        {
          yield return item;
        }
      }
    }

    /// <summary>
    /// Adds the items to the collection.
    /// </summary>
    public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
      foreach (T item in items)
      {
        collection.Add(item);
      }
    }

    /// <summary>
    /// Runs the action on each item.
    /// </summary>
    public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
    {
      foreach (T item in items)
      {
        action(item);
      }
    }

    /// <summary>
    /// Puts the value in the key's place.
    /// </summary>
    public static void ReplaceValue<TKey, TValue>(this IDictionary<TKey, TValue> items, TKey key, TValue value)
    {
      items[key] = value;
    }

    /// <summary>
    /// The items less the repeats: of the items that equal says are equal, the first is kept.
    /// </summary>
    public static IEnumerable<T> Distinct<T>(this IEnumerable<T> items, Func<T, T, bool> equal)
    {
      List<T> kept = new List<T>();
      foreach (T item in items)
      {
        if (!kept.Exists(k => equal(k, item)))
        {
          kept.Add(item);
        }
      }

      return kept;
    }

    /// <summary>
    /// The first items with the smallest and with the largest value of the selector; both are the
    /// default when there are no items.
    /// </summary>
    public static void MinMaxByOrDefault<T>(this IEnumerable<T> items, Func<T, double> selector, out T min, out T max)
    {
      min = default(T);
      max = default(T);
      double minValue = double.PositiveInfinity, maxValue = double.NegativeInfinity;
      bool first = true;
      foreach (T item in items)
      {
        double value = selector(item);
        if (first || value < minValue)
        {
          min = item;
          minValue = value;
        }

        if (first || value > maxValue)
        {
          max = item;
          maxValue = value;
        }

        first = false;
      }
    }

    /// <summary>
    /// The first item with the largest value of the selector, or the default when there are no items.
    /// </summary>
    public static T MaxByOrDefault<T>(this IEnumerable<T> items, Func<T, double> selector)
    {
      items.MinMaxByOrDefault(selector, out _, out T max);
      return max;
    }

    /// <summary>
    /// The first item with the smallest value of the selector, or the default when there are no items.
    /// </summary>
    public static T MinByOrDefault<T>(this IEnumerable<T> items, Func<T, double> selector)
    {
      items.MinMaxByOrDefault(selector, out T min, out _);
      return min;
    }

    /// <summary>
    /// The first item with the smallest value of the selector; throws when there are no items.
    /// </summary>
    public static T MinByCustom<T>(this IEnumerable<T> items, Func<T, double> selector)
    {
      return items.MaxByCustom(x => -selector(x));
    }

      /// <summary>
    /// The first item with the largest value of the selector; throws when there are no items.
    /// </summary>
    public static T MaxByCustom<T>(this IEnumerable<T> items, Func<T, double> selector)
    {
      using (IEnumerator<T> e = items.GetEnumerator())
      {
        if (!e.MoveNext())
          throw new InvalidOperationException("Sequence contains no elements");
        T max = e.Current;
        double maxValue = selector(max);
        while (e.MoveNext())
        {
          double value = selector(e.Current);
          if (value > maxValue)
          {
            max = e.Current;
            maxValue = value;
          }
        }

        return max;
      }
    }

    /// <summary>
    /// The largest value of the selector over the items; defaultValue when there are none.
    /// </summary>
    public static double MaxOrDefault<T>(this IEnumerable<T> items, Func<T, double> selector, double defaultValue)
    {
      bool any = false;
      double max = defaultValue;
      foreach (T item in items)
      {
        double value = selector(item);
        max = any ? Math.Max(max, value) : value;
        any = true;
      }

      return max;
    }

    /// <summary>
    /// The index of the first item that matches, or -1.
    /// </summary>
    public static int FirstIndexOf<T>(this IEnumerable<T> items, Func<T, bool> predicate)
    {
      int index = 0;
      foreach (T item in items)
      {
        if (predicate(item))
          return index;
        index++;
      }

      return -1;
    }

    /// <summary>
    /// The items in an order where each stands after the items it depends on (a topological sort), otherwise
    /// in their given order. A cycle throws when throwOnCycle is set; else its items stand where the cycle closes.
    /// </summary>
    public static IList<T> TSort<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> dependencies, bool throwOnCycle)
    {
      var sorted = new List<T>();
      var visiting = new HashSet<T>();
      var visited = new HashSet<T>();
      void Visit(T item)
      {
        if (visited.Contains(item))
        {
          return;
        }

        if (!visiting.Add(item))
        {
          if (throwOnCycle)
          {
            throw new ArgumentException("The items depend on each other in a cycle.", nameof(dependencies));
          }

          return;
        }

        foreach (T dependency in dependencies(item))
        {
          Visit(dependency);
        }

        visiting.Remove(item);
        visited.Add(item);
        sorted.Add(item);
      }

      foreach (T item in source)
      {
        Visit(item);
      }

      return sorted;
    }
  }
}

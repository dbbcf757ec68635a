/*
 * Adds an extension that turns a null list into a new empty one.
 */
using System.Collections.Generic;

namespace PrideZa.OpenModelLink
{
  public static class Extensions
  {
    public static IList<T> EnsureNotNull<T>(this IList<T> list)
    {
      return list ?? new List<T>();
    }
  }
}

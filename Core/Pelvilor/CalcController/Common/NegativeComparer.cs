using System.Collections.Generic;

namespace Pelvilor.CalcController.Common
{
  /// <summary>
  /// Orders the start positions of the members along a purlin, from its start.
  /// </summary>
  public sealed class NegativeComparer<T> : IComparer<T>
  {
    public int Compare(T x, T y)
    {
      return Comparer<T>.Default.Compare(x, y);
    }
  }
}

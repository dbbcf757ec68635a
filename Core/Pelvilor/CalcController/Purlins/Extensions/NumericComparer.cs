using System.Collections.Generic;

namespace Pelvilor.CalcController.Purlins.Extensions
{
  /// <summary>
  /// Orders positions along a member by their value.
  /// </summary>
  public sealed class NumericComparer : IComparer<double>
  {
    public static readonly NumericComparer Instance = new NumericComparer();

    public int Compare(double x, double y)
    {
      return x.CompareTo(y);
    }
  }
}

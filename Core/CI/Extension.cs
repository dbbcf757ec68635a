using System;

namespace CI
{
  /// <summary>
  /// Comparisons of doubles within a given precision.
  /// </summary>
  public static class Extension
  {
    /// <summary>
    /// True when value is no farther from zero than precision.
    /// </summary>
    public static bool IsZero(this double value, double precision)
    {
      return Math.Abs(value) <= precision;
    }

    /// <summary>
    /// True when the two values differ by no more than precision.
    /// </summary>
    public static bool IsEqual(this double value, double other, double precision)
    {
      return Math.Abs(value - other) <= precision;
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
    public static bool IsGreaterOrEqual(this double value, double other, double precision)
    {
      return value >= other - precision;
    }
  }
}

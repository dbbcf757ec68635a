using System;

namespace SyneLin.Connections.Helpers
{
  /// <summary>
  /// Comparisons of numbers within a tolerance.
  /// </summary>
  public static class MyMath
  {
    public static bool IsZero(double value, double tolerance) => Math.Abs(value) <= tolerance;

    public static bool IsBigger(double value, double other, double tolerance) => value > other + tolerance;

    public static bool IsBiggerOrEqual(double value, double other, double tolerance) => value >= other - tolerance;

    public static bool IsSmaller(double value, double other, double tolerance) => value < other - tolerance;

    public static bool IsSmallerOrEqual(double value, double other, double tolerance) => value <= other + tolerance;
  }
}

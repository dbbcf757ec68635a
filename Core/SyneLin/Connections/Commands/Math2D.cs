using System;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// Comparisons of numbers within a tolerance.
  /// </summary>
  public static class Math2D
  {
    public static bool IsEqual(double value, double other, double tolerance) => Math.Abs(value - other) <= tolerance;

    public static bool IsZero(double value, double tolerance) => Math.Abs(value) <= tolerance;

    public static bool IsGreater(double value, double other, double tolerance) => value > other + tolerance;

    public static bool IsGreaterOrEqual(double value, double other, double tolerance) => value >= other - tolerance;

    public static bool IsLess(double value, double other, double tolerance) => value < other - tolerance;

    public static bool IsLessOrEqual(double value, double other, double tolerance) => value <= other + tolerance;
  }
}

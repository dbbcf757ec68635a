using System;

namespace CI.Geometry3D
{
  /// <summary>
  /// Comparisons and roundings of numbers.
  /// </summary>
  public static class MathUtils
  {
    public static bool IsClose(double a, double b, double tolerance) => Math.Abs(a - b) <= tolerance;

    public static bool IsZero(double a, double tolerance) => Math.Abs(a) <= tolerance;

    public static bool IsLesser(double a, double b, double tolerance) => a < b - tolerance;

    /// <summary>The angle taken into (-pi, pi].</summary>
    public static double NormalizeAngleRadToMinusPiPi(double angle)
    {
      double a = Math.IEEERemainder(angle, 2 * Math.PI);
      return a <= -Math.PI ? a + 2 * Math.PI : a;
    }

    /// <summary>The smallest whole number not below the value (1e-9 of slack below it).</summary>
    public static int RoundUp(double value) => (int)Math.Ceiling(value - 1e-9);
  }
}

namespace Singletons
{
  /// <summary>
  /// Call proxy: whether two values are equal within the tolerance.
  /// </summary>
  internal static class Sentinel085
  {
    internal static bool AreNearlyEqual(double value, double other, double tolerance) => System.Math.Abs(value - other) <= tolerance;
  }
}

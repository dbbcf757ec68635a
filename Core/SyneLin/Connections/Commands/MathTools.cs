using System;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// Comparisons, roundings and positions of numbers and points.
  /// </summary>
  public static class MathTools
  {
    public static bool EqualD(double value, double other, double tolerance = 1e-10) => Math.Abs(value - other) <= tolerance;

    public static bool IsGreater(double value, double other, double tolerance) => value > other + tolerance;

    public static double Round(double value, int decimals) => Math.Round(value, decimals);

    public static bool IsInRange(double low, double high, double value, double tolerance) => value >= low - tolerance && value <= high + tolerance;

    /// <summary>Where the point lies along the line from a to b (0 at a, 1 at b), signed.</summary>
    public static double GetRelativePosition(ref WM.Point3D a, ref WM.Point3D b, ref WM.Point3D point)
    {
      WM.Vector3D ab = b - a;
      double length2 = ab.LengthSquared;
      return length2 > 0 ? WM.Vector3D.DotProduct(point - a, ab) / length2 : 0.0;
    }

    public static WM.Point3D MiddlePoint3d(ref WM.Point3D a, ref WM.Point3D b) => new WM.Point3D((a.X + b.X) / 2, (a.Y + b.Y) / 2, (a.Z + b.Z) / 2);
  }
}

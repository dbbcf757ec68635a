using System;
using CI.Geometry3D;
using WM = System.Windows.Media.Media3D;

namespace StructuralModelTools
{
  /// <summary>
  /// Operations on vectors.
  /// </summary>
  public static class Vector3DExt
  {
    public static Vector3D Reversed(Vector3D vector) => -vector;

    public static double DotProduct(Vector3D a, Vector3D b) => a | b;

    /// <summary>The angle between the vectors (radians).</summary>
    public static double AngleTo(WM.Vector3D a, WM.Vector3D b) => WM.Vector3D.AngleBetween(a, b) * Math.PI / 180.0;
  }
}

using System;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections
{
  /// <summary>
  /// Comparisons of numbers within a tolerance, and the values of materials and systems, under the
  /// names the connection library's files read them (found before any namespace they import).
  /// </summary>
  public static class NumberExtensions
  {
    // The comparisons are generic so that where CI.Extension's (the same, on double) is also in
    // reach, its non-generic one is taken and the call is not ambiguous.

    public static bool IsEqual<T>(this T value, double other, double tolerance = 1e-10) where T : struct, IConvertible => Math.Abs(value.ToDouble(null) - other) <= tolerance;

    public static bool IsEqualTo<T>(this T value, double other, double tolerance = 1e-10) where T : struct, IConvertible => Math.Abs(value.ToDouble(null) - other) <= tolerance;

    public static bool ApproxEqual<T>(this T value, double other, double tolerance) where T : struct, IConvertible => Math.Abs(value.ToDouble(null) - other) <= tolerance;

    public static bool IsZero<T>(this T value, double tolerance = 1e-10) where T : struct, IConvertible => Math.Abs(value.ToDouble(null)) <= tolerance;

    public static bool IsLesser<T>(this T value, double other, double tolerance = 1e-10) where T : struct, IConvertible => value.ToDouble(null) < other - tolerance;

    public static bool IsGreater<T>(this T value, double other, double tolerance = 1e-10) where T : struct, IConvertible => value.ToDouble(null) > other + tolerance;

    public static double Abs<T>(this T value) where T : struct, IConvertible => Math.Abs(value.ToDouble(null));

    extension(IMaterial material)
    {
      /// <summary>The material's kind as text (its class).</summary>
      public string ComponentType => material.GetType().Name;

      public string Type => material.GetType().Name;

      /// <summary>A timber material's strength class (its name).</summary>
      public string StrengthClass => material.Name;
    }

    extension(IMatrix44 matrix)
    {
      /// <summary>The system's origin.</summary>
      public IPoint3D GetTotalOffset() => matrix.Origin;

      public WM.Vector3D GetMX() => matrix.AxisX.ToMediaVector3D();

      public WM.Vector3D GetMY() => matrix.AxisY.ToMediaVector3D();

      public WM.Vector3D GetMZ() => matrix.AxisZ.ToMediaVector3D();
    }

    extension(WM.Vector3D vector)
    {
      /// <summary>The vector itself, read as a direction.</summary>
      public WM.Vector3D Direction => vector;
    }
  }
}

using System.Collections.Generic;
using CI;
using CI.Geometry3D;

namespace WelmeVan
{
  /// <summary>
  /// The points a region is meshed through, with the 1-based numbers of its inner points and the
  /// inner lines between them.
  /// </summary>
  public class ArrayPoints
  {
    public IList<IPoint3D> Points { get; } = new List<IPoint3D>();

    public IList<int> InnerPointsInx { get; } = new List<int>();

    public IList<ZeinerLine> InnerLinesInx { get; } = new List<ZeinerLine>();

    /// <summary>
    /// The 1-based number of the point at these coordinates (within 1e-9), or -1 when there is none.
    /// </summary>
    public int FindBoundaryPointInx(double x, double y, double z)
    {
      for (int i = 0; i < Points.Count; i++)
      {
        if (Points[i].X.IsEqual(x, 1e-9) && Points[i].Y.IsEqual(y, 1e-9) && Points[i].Z.IsEqual(z, 1e-9))
        {
          return i + 1;
        }
      }

      return -1;
    }
  }
}

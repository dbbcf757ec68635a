using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace CI.Geometry2D
{
  /// <summary>
  /// A region moved, turned or scaled by a matrix.
  /// </summary>
  public static class Region2DTransform
  {
    /// <summary>
    /// The region's contours, each point transformed by the matrix: its first outer contour the
    /// outline, the others openings.
    /// </summary>
    public static IRegion2D Transform(IRegion2D region, ref Matrix matrix)
    {
      var result = new Region2D();
      bool outline = true;
      foreach (ParametricRegion2D.Contour contour in ((ParametricRegion2D)region).Contours)
      {
        Matrix m = matrix;
        IPolyLine2D polyline = new Polygon2D(contour.Points.Select(p => m.Transform(new Point(p.Y, p.Z)))).ToPolyLine();
        if (outline && !contour.Hole)
        {
          result.Outline = polyline;
          outline = false;
        }
        else
        {
          result.Openings.Add(polyline);
        }
      }
      return result;
    }
  }
}

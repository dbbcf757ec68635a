using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A U open at the top: width B, height H, bottom Tb, left wall Tl and right wall Tr thick.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeU : ParametricRegion2D
  {
    public double B { get; set; }

    public double H { get; set; }

    public double Tb { get; set; }

    public double Tl { get; set; }

    public double Tr { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(new List<(double Y, double Z)> { (-B / 2, 0), (B / 2, 0), (B / 2, H), (B / 2 - Tr, H), (B / 2 - Tr, Tb), (-B / 2 + Tl, Tb), (-B / 2 + Tl, H), (-B / 2, H) });
    }
  }
}

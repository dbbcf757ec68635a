using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A U open at the bottom: height H, width B, left wall Tl and right wall Tr thick, its top slab
  /// Tb thick.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class BeamShapeRevU : ParametricRegion2D
  {
    public double H { get; set; }

    public double B { get; set; }

    public double Tl { get; set; }

    public double Tr { get; set; }

    public double Tb { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(new List<(double Y, double Z)> { (-B / 2, 0), (B / 2, 0), (B / 2, H), (B / 2 - Tr, H), (B / 2 - Tr, Tb), (-B / 2 + Tl, Tb), (-B / 2 + Tl, H), (-B / 2, H) }, false, true);
    }
  }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// An L: height H, width B, legs Th thick, a chamfer Sh at the inner corner; its corner at the
  /// origin.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeL : ParametricRegion2D
  {
    public double H { get; set; }

    public double B { get; set; }

    public double Th { get; set; }

    public double Sh { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(LOutline(H, B, Th, Sh));
    }
  }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// An L mirrored (its horizontal leg to the left): height H, width B, legs Th thick, a chamfer Sh
  /// at the inner corner.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeLl : ParametricRegion2D
  {
    public double H { get; set; }

    public double B { get; set; }

    public double Th { get; set; }

    public double Sh { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(LOutline(H, B, Th, Sh), true);
    }
  }
}

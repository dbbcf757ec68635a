using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A concrete I: height H, top flange Bh wide and Th thick, bottom flange Bs wide and Ts thick,
  /// web Tw.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeI : ParametricRegion2D
  {
    public double H { get; set; }

    public double Bh { get; set; }

    public double Bs { get; set; }

    public double Ts { get; set; }

    public double Th { get; set; }

    public double Tw { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(IOutline(H, Bh, Th, 0, Bs, Ts, 0, Tw));
    }
  }
}

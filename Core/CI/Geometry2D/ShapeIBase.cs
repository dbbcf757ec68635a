using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A concrete I with haunches: top flange Bh x Th, bottom flange Bs x Ts, web Tw, height H; the
  /// flanges grow by Tfh (top) and Bfh (bottom) towards the web.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeIBase : ParametricRegion2D
  {
    public double Bh { get; set; }

    public double Bs { get; set; }

    public double H { get; set; }

    public double Th { get; set; }

    public double Ts { get; set; }

    public double Tw { get; set; }

    public double Tfh { get; set; }

    public double Bfh { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(IOutline(H, Bh, Th, Tfh, Bs, Ts, Bfh, Tw));
    }
  }
}

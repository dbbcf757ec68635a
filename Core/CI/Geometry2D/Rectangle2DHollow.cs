using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A rectangle B x H with a rectangular hole, its walls Tl, Tr, Tt and Tb thick (left, right,
  /// top, bottom), the outline centred at the origin.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class Rectangle2DHollow : ParametricRegion2D
  {
    public double B { get; set; }

    public double H { get; set; }

    public double Tl { get; set; }

    public double Tr { get; set; }

    public double Tt { get; set; }

    public double Tb { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Rect(-B / 2, -H / 2, B, H);
      yield return Rect(-B / 2 + Tl, -H / 2 + Tb, B - Tl - Tr, H - Tt - Tb, hole: true);
    }
  }
}

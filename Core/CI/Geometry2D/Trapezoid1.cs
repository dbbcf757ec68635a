using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A trapezoid: top width Bt, bottom width Bb, height H, symmetric about the z axis.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class Trapezoid1 : ParametricRegion2D
  {
    public double Bt { get; set; }

    public double Bb { get; set; }

    public double H { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(new List<(double Y, double Z)> { (-Bb / 2, 0), (Bb / 2, 0), (Bt / 2, H), (-Bt / 2, H) });
    }
  }
}

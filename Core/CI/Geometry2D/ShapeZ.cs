using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A Z: height H, web Bw, top flange Bt wide (to the left) and Tt thick, bottom flange Bb wide
  /// (to the right) and Tb thick.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeZ : ParametricRegion2D
  {
    public double H { get; set; }

    public double Bt { get; set; }

    public double Bb { get; set; }

    public double Bw { get; set; }

    public double Tt { get; set; }

    public double Tb { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(new List<(double Y, double Z)> { (0, 0), (Bb, 0), (Bb, Tb), (Bw, Tb), (Bw, H), (-Bt, H), (-Bt, H - Tt), (0, H - Tt) });
    }
  }
}

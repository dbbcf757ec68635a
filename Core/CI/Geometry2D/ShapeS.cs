using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// An S: height H, web Bw, top flange Bt wide (to the right) and Tt thick, bottom flange Bb wide
  /// (to the left) and Tb thick.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeS : ParametricRegion2D
  {
    public double H { get; set; }

    public double Bt { get; set; }

    public double Bb { get; set; }

    public double Bw { get; set; }

    public double Tt { get; set; }

    public double Tb { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(new List<(double Y, double Z)> { (-Bb, 0), (Bw, 0), (Bw, H - Tt), (Bt, H - Tt), (Bt, H), (0, H), (0, Tb), (-Bb, Tb) });
    }
  }
}

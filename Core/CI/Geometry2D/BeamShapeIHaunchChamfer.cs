using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A concrete I: bottom flange Bbf x Hbf, sloping up to the web over Hbfh; web Bw; height H; top
  /// flange Btf x Htf with chamfers Bwh wide and Htfh high under it.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class BeamShapeIHaunchChamfer : ParametricRegion2D
  {
    public double Bbf { get; set; }

    public double Hbf { get; set; }

    public double Hbfh { get; set; }

    public double Bw { get; set; }

    public double H { get; set; }

    public double Htfh { get; set; }

    public double Htf { get; set; }

    public double Btf { get; set; }

    public double Bwh { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(IChamferOutline(Bbf, Hbf, Hbfh, Bw, H, Htfh, Htf, Btf / 2 - Bw / 2, Btf / 2 - Bw / 2, Bwh));
    }
  }
}

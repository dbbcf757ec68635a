using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A concrete I as BeamShapeIHaunchChamfer with its top flange reaching Btfl to the left and Btfr
  /// to the right of the web.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class BeamShapeIHaunchChamferAssym : ParametricRegion2D
  {
    public double Bbf { get; set; }

    public double Hbf { get; set; }

    public double Hbfh { get; set; }

    public double Bw { get; set; }

    public double Bwh { get; set; }

    public double H { get; set; }

    public double Htfh { get; set; }

    public double Htf { get; set; }

    public double Btfl { get; set; }

    public double Btfr { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(IChamferOutline(Bbf, Hbf, Hbfh, Bw, H, Htfh, Htf, Btfl, Btfr, Bwh));
    }
  }
}

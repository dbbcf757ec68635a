using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A box girder as BeamShapeBox whose top slab is Htf thick at the webs and Htf2 between them.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class BeamShapeBox1 : ParametricRegion2D
  {
    public double Bw { get; set; }

    public double Bw2 { get; set; }

    public double Bw3 { get; set; }

    public double H { get; set; }

    public double C { get; set; }

    public double C2 { get; set; }

    public double Htf { get; set; }

    public double Htf2 { get; set; }

    public double Hf { get; set; }

    public double Hf2 { get; set; }

    public double O { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      foreach (var c in BoxOutline(Bw, Bw2, Bw3, H, C, Htf, Htf2, Hf, Hf2))
      {
        yield return c;
      }
    }
  }
}

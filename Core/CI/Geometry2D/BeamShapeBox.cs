using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A box girder: top slab Bw wide and Htf thick, its cantilevers C long thinning to Hf2 at the
  /// tip; bottom slab Bw2 wide and Hf thick; webs Bw3 thick; height H. C2 and O are kept as given.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class BeamShapeBox : ParametricRegion2D
  {
    public double Bw { get; set; }

    public double Bw2 { get; set; }

    public double Bw3 { get; set; }

    public double H { get; set; }

    public double C { get; set; }

    public double C2 { get; set; }

    public double Htf { get; set; }

    public double Hf { get; set; }

    public double Hf2 { get; set; }

    public double O { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      foreach (var c in BoxOutline(Bw, Bw2, Bw3, H, C, Htf, Htf, Hf, Hf2))
      {
        yield return c;
      }
    }
  }
}

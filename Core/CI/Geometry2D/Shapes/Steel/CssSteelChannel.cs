using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D.Shapes.Steel
{
  /// <summary>
  /// A rolled channel: Depth, flange Width, web Tw and flange Tf thicknesses (Tf at the middle of
  /// the outstand, the inner face sloping by FlangeTaper), root radius Rw and toe radius Rf; the
  /// web on the left of the centre of its bounding box, mirrored about its z axis by MirrorZ.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class CssSteelChannel : CI.Geometry2D.ParametricRegion2D
  {
    public double Depth { get; set; }

    public double Width { get; set; }

    public double Tw { get; set; }

    public double Tf { get; set; }

    /// <summary>The flange's width.</summary>
    public double Bf => Width;

    public double FlangeTaper { get; set; }

    public double Rw { get; set; }

    public double Rf { get; set; }

    public bool MirrorZ { get; set; }

    public override double TorsionConstant => (2 * Width * Math.Pow(Tf, 3) + (Depth - 2 * Tf) * Math.Pow(Tw, 3)) / 3;

    protected override IEnumerable<Contour> GetLocalContours()
    {
      double h2 = Depth / 2, b2 = Width / 2, dt = FlangeTaper * (Width - Tw) / 2;
      var p = new List<(double Y, double Z)> { (-b2, -h2), (b2, -h2), (b2, -h2 + Tf - dt), (-b2 + Tw, -h2 + Tf + dt), (-b2 + Tw, h2 - Tf - dt), (b2, h2 - Tf + dt), (b2, h2), (-b2, h2) };
      yield return Polygon(Round(p, new[] { (2, Rf), (3, Rw), (4, Rw), (5, Rf) }), MirrorZ);
    }
  }
}

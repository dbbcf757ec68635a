using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A rolled T: flange Width at the top, Height, flange Tf (at the middle of the outstand, sloping
  /// by Tapperf) and web Tw thicknesses, root radius R and toe radius R1, centred on its bounding
  /// box, mirrored about its y axis by MirrorY.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class CssSteelShapeTrec : ParametricRegion2D
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double Tf { get; set; }

    public double Tw { get; set; }

    public double Tapperf { get; set; }

    public double R { get; set; }

    public double R1 { get; set; }

    public bool MirrorY { get; set; }

    /// <summary>
    /// The flange's and web's b t^3 / 3 with the root fillets' share (El Darwish and Johnston).
    /// </summary>
    public override double TorsionConstant => (Width * Math.Pow(Tf, 3) + (Height - Tf) * Math.Pow(Tw, 3)) / 3
      + CssSteelShapeIrec.FilletTorsion(Tf, Tw, R) - 0.21 * Math.Pow(Tf, 4);

    protected override IEnumerable<Contour> GetLocalContours()
    {
      double h2 = Height / 2, b2 = Width / 2, w2 = Tw / 2, dt = Tapperf * (Width - Tw) / 4;
      var p = new List<(double Y, double Z)> { (-w2, -h2), (w2, -h2), (w2, h2 - Tf - dt), (b2, h2 - Tf + dt), (b2, h2), (-b2, h2), (-b2, h2 - Tf + dt), (-w2, h2 - Tf - dt) };
      yield return Polygon(Round(p, new[] { (2, R), (3, R1), (6, R1), (7, R) }), false, MirrorY);
    }
  }
}

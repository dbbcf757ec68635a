using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A rolled I: Width, Height, FlangeThickness (at the middle of the outstand, the inner face
  /// sloping by TapperF), WebThickness, root radius Arc and toe radius R1, centred at the origin.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class CssSteelShapeIrec : ParametricRegion2D
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double FlangeThickness { get; set; }

    public double WebThickness { get; set; }

    /// <summary>The bottom flange's thickness (the section's flanges are alike).</summary>
    public double TfBottom => FlangeThickness;

    public double TapperF { get; set; }

    public double Arc { get; set; }

    public double R1 { get; set; }

    /// <summary>
    /// The flanges' and web's b t^3 / 3 with the root fillets' share (El Darwish and Johnston).
    /// </summary>
    public override double TorsionConstant => 2 * Width * Math.Pow(FlangeThickness, 3) / 3 + (Height - 2 * FlangeThickness) * Math.Pow(WebThickness, 3) / 3
      + 2 * FilletTorsion(FlangeThickness, WebThickness, Arc) - 0.42 * Math.Pow(FlangeThickness, 4);

    /// <summary>
    /// The torsion constant a web-to-flange junction with its root fillets adds (El Darwish and
    /// Johnston's alpha D^4).
    /// </summary>
    internal static double FilletTorsion(double tf, double tw, double r)
    {
      if (tf <= 0)
      {
        return 0;
      }

      double alpha = -0.042 + 0.2204 * tw / tf + 0.1355 * r / tf - 0.0865 * r * tw / (tf * tf) - 0.0725 * tw * tw / (tf * tf);
      double d = (Math.Pow(tf + r, 2) + tw * (r + tw / 4)) / (2 * r + tf);
      return alpha * Math.Pow(d, 4);
    }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      double h2 = Height / 2, b2 = Width / 2, w2 = WebThickness / 2, dt = TapperF * (Width - WebThickness) / 4;
      double tt = FlangeThickness - dt, tr = FlangeThickness + dt;
      var p = new List<(double Y, double Z)>
      {
        (-b2, -h2), (b2, -h2), (b2, -h2 + tt), (w2, -h2 + tr), (w2, h2 - tr), (b2, h2 - tt),
        (b2, h2), (-b2, h2), (-b2, h2 - tt), (-w2, h2 - tr), (-w2, -h2 + tr), (-b2, -h2 + tt),
      };
      yield return Polygon(Round(p, new[] { (2, R1), (3, Arc), (4, Arc), (5, R1), (8, R1), (9, Arc), (10, Arc), (11, R1) }));
    }
  }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A rolled I: Width, Height, FlangeThickness (at the middle of the outstand, the inner face
  /// sloping by TapperF), WebThickness, root radius Arc and toe radius R1, centred at the origin.
  /// (No file of the first commit holds this shape: its dimensions are those its callers read.)
  /// </summary>
  public class CssSteelShapeIrec : ParametricRegion2D
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double FlangeThickness { get; set; }

    public double WebThickness { get; set; }

    public double TapperF { get; set; }

    public double Arc { get; set; }

    public double R1 { get; set; }

    public override double TorsionConstant => (2 * Width * Math.Pow(FlangeThickness, 3) + (Height - 2 * FlangeThickness) * Math.Pow(WebThickness, 3)) / 3;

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

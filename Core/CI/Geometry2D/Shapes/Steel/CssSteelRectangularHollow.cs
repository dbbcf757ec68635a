using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D.Shapes.Steel
{
  /// <summary>
  /// A rectangular hollow section: Depth, Width, Thickness, inner and outer corner radii, and the
  /// depth of web that buckles (the code's check reads it), centred at the origin.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class CssSteelRectangularHollow : CI.Geometry2D.ParametricRegion2D
  {
    public double Depth { get; set; }

    public double Width { get; set; }

    public double Thickness { get; set; }

    public double InnerRadius { get; set; }

    public double OuterRadius { get; set; }

    public double WebBucklingDepth { get; set; }

    public override double TorsionConstant => BredtTorsion(Width, Depth, Thickness, (InnerRadius + OuterRadius) / 2);

    protected override IEnumerable<Contour> GetLocalContours()
    {
      double h2 = Depth / 2, b2 = Width / 2, t = Thickness;
      var outer = new List<(double Y, double Z)> { (-b2, -h2), (b2, -h2), (b2, h2), (-b2, h2) };
      var inner = new List<(double Y, double Z)> { (-b2 + t, -h2 + t), (b2 - t, -h2 + t), (b2 - t, h2 - t), (-b2 + t, h2 - t) };
      yield return Polygon(Round(outer, Enumerable.Range(0, 4).Select(i => (i, OuterRadius))));
      yield return Polygon(Round(inner, Enumerable.Range(0, 4).Select(i => (i, InnerRadius))), hole: true);
    }
  }
}

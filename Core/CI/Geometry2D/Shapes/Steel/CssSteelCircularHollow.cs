using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D.Shapes.Steel
{
  /// <summary>
  /// A circular hollow section by its outer radius and wall thickness, centred at the origin.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class CssSteelCircularHollow : CI.Geometry2D.ParametricRegion2D
  {
    public double Radius { get; set; }

    public double Thickness { get; set; }

    /// <summary>The outer diameter and radius, as the connection commands read them.</summary>
    public double Diameter => 2 * Radius;

    public double OuterRadius => Radius;

    public override double TorsionConstant => Math.PI / 2 * (Math.Pow(Radius, 4) - Math.Pow(Radius - Thickness, 4));

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Ellipse(0, 0, Radius, Radius);
      yield return Ellipse(0, 0, Radius - Thickness, Radius - Thickness, hole: true);
    }
  }
}

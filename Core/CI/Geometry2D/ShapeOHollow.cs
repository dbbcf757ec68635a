using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A hollow circle of the outer Diameter and wall Thickness, of chords of ArcDiscrAngle
  /// (radians), centred at the origin.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeOHollow : ParametricRegion2D
  {
    public double Diameter { get; set; }

    public double Thickness { get; set; }

    public double ArcDiscrAngle { get; set; }

    public override double TorsionConstant => Math.PI / 32 * (Math.Pow(Diameter, 4) - Math.Pow(Diameter - 2 * Thickness, 4));

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Ellipse(0, 0, Diameter / 2, Diameter / 2, ArcDiscrAngle);
      yield return Ellipse(0, 0, Diameter / 2 - Thickness, Diameter / 2 - Thickness, ArcDiscrAngle, hole: true);
    }
  }
}

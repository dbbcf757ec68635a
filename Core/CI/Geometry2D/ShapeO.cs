using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A solid circle of the Diameter, its outline of chords of ArcDiscrAngle (radians), centred at
  /// the origin.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeO : ParametricRegion2D
  {
    public double Diameter { get; set; }

    public double ArcDiscrAngle { get; set; }

    public override double TorsionConstant => Math.PI * Math.Pow(Diameter, 4) / 32;

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Ellipse(0, 0, Diameter / 2, Diameter / 2, ArcDiscrAngle);
    }
  }
}

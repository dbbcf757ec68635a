using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A solid rectangle, centred at the origin.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class Rectangle2D : ParametricRegion2D, IRectangularShape
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public override double TorsionConstant => RectangleTorsion(Width, Height);

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Rect(-Width / 2, -Height / 2, Width, Height);
    }
  }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A T: flange Width at the top, total Height, flange depth TopFlangeWidth, web width WallWidth;
  /// the flange's top centred at the origin.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeT : ParametricRegion2D
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double TopFlangeWidth { get; set; }

    public double WallWidth { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(TOutline(Width, Height, TopFlangeWidth, WallWidth, 0, 0, 0));
    }
  }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// An inverted T: flange Width at the bottom, total Height, flange depth TopFlangeWidth, web
  /// width WallWidth.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeTrev : ParametricRegion2D
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double TopFlangeWidth { get; set; }

    public double WallWidth { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(TOutline(Width, Height, TopFlangeWidth, WallWidth, 0, 0, 0), false, true);
    }
  }
}

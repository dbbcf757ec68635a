using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// An inverted T whose flange (depth TopFlangeWidth) grows by TopFlangeHaunch towards the web
  /// (WallWidth), flange Width, total Height.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeTrev1 : ParametricRegion2D
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double TopFlangeWidth { get; set; }

    public double WallWidth { get; set; }

    public double TopFlangeHaunch { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(TOutline(Width, Height, TopFlangeWidth, WallWidth, (Width - WallWidth) / 2, TopFlangeHaunch, (Width - WallWidth) / 2), false, true);
    }
  }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A T with haunches WallHaunch wide and high between its web (WallWidth) and flange (Width,
  /// depth TopFlangeWidth), total Height.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeT2 : ParametricRegion2D
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double WallWidth { get; set; }

    public double TopFlangeWidth { get; set; }

    public double WallHaunch { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(TOutline(Width, Height, TopFlangeWidth, WallWidth, WallHaunch, WallHaunch, WallHaunch));
    }
  }
}

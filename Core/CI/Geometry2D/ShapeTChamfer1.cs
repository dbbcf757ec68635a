using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A T (flange Width, depth TopFlangeWidth, web WallWidth, total Height) with chamfers
  /// WallHaunch2 wide and TopFlangeHaunch2 high between web and flange.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeTChamfer1 : ParametricRegion2D
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double TopFlangeWidth { get; set; }

    public double WallWidth { get; set; }

    public double TopFlangeHaunch2 { get; set; }

    public double WallHaunch2 { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Polygon(TOutline(Width, Height, TopFlangeWidth, WallWidth, WallHaunch2, TopFlangeHaunch2, WallHaunch2));
    }
  }
}

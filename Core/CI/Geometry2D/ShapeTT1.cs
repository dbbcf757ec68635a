using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A double T (flange Width, depth TopFlangeWidth, total Height, webs WallWidth wide WallSpace
  /// apart) with chamfers WallHaunch2 wide and TopFlangeHaunch high between webs and flange.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeTT1 : ParametricRegion2D
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double TopFlangeWidth { get; set; }

    public double WallWidth { get; set; }

    public double TopFlangeHaunch { get; set; }

    public double WallHaunch2 { get; set; }

    public double WallSpace { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      foreach (var c in TTOutline(Width, Height, TopFlangeWidth, WallWidth, WallSpace, WallHaunch2, TopFlangeHaunch))
      {
        yield return c;
      }
    }
  }
}

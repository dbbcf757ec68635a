using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A double T: flange Width at the top, depth TopFlangeWidth, total Height, two webs WallWidth
  /// wide, their centres WallSpace apart.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeTT : ParametricRegion2D
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double TopFlangeWidth { get; set; }

    public double WallWidth { get; set; }

    public double WallSpace { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      foreach (var c in TTOutline(Width, Height, TopFlangeWidth, WallWidth, WallSpace, 0, 0))
      {
        yield return c;
      }
    }
  }
}

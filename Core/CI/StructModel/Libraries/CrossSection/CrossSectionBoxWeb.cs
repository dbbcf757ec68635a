using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A welded box with the flanges between the webs: upper and bottom flanges (width, thickness)
  /// FlangeDistance apart (clear), webs WebThickness thick outside them.
  /// </summary>
  public class CrossSectionBoxWeb : CrossSection
  {
    public double UpperFlangeWidth { get; set; }

    public double UpperFlangeThickness { get; set; }

    public double BottomFlangeWidth { get; set; }

    public double BottomFlangeThickness { get; set; }

    public double WebThickness { get; set; }

    public double FlangeDistance { get; set; }
  }
}

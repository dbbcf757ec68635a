using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A welded box with the flanges outside the webs: upper and bottom flanges (width, thickness),
  /// webs WebHeight x WebThickness, WebDistance apart (clear).
  /// </summary>
  public class CrossSectionBoxFl : CrossSection
  {
    public double WebHeight { get; set; }

    public double UpperFlangeWidth { get; set; }

    public double UpperFlangeThickness { get; set; }

    public double BottomFlangeWidth { get; set; }

    public double BottomFlangeThickness { get; set; }

    public double WebThickness { get; set; }

    public double WebDistance { get; set; }
  }
}

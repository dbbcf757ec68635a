using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A welded I of unequal flanges: upper and bottom flange widths and thicknesses, web WebHeight x
  /// WebThickness.
  /// </summary>
  public class CrossSectionWeldedIAsym : CrossSection
  {
    public double UpperFlangeWidth { get; set; }

    public double UpperFlangeThickness { get; set; }

    public double BottomFlangeWidth { get; set; }

    public double BottomFlangeThickness { get; set; }

    public double WebHeight { get; set; }

    public double WebThickness { get; set; }
  }
}

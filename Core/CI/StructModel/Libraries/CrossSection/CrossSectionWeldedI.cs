using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A welded I of three plates: flanges FlangeWidth x FlangeThickness, web WebHeight x
  /// WebThickness.
  /// </summary>
  public class CrossSectionWeldedI : CrossSection
  {
    public double FlangeWidth { get; set; }

    public double FlangeThickness { get; set; }

    public double WebHeight { get; set; }

    public double WebThickness { get; set; }
  }
}

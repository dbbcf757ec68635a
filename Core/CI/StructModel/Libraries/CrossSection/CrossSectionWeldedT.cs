using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A welded T: flange FlangeWidth x FlangeThickness, web WebHeight x WebThickness, mirrored about
  /// its y axis by MirrorY.
  /// </summary>
  public class CrossSectionWeldedT : CrossSection
  {
    public double FlangeWidth { get; set; }

    public double FlangeThickness { get; set; }

    public double WebHeight { get; set; }

    public double WebThickness { get; set; }

    public bool MirrorY { get; set; }
  }
}

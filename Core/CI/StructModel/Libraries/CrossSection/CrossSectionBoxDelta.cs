using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A welded delta box: upper and bottom flanges (width, thickness), the total Height, webs
  /// WebThickness thick WebDistance apart, reaching Overlap past the flanges, aligned by
  /// WebAlignment, mirrored by MirrorY.
  /// </summary>
  public class CrossSectionBoxDelta : CrossSection
  {
    public double UpperFlangeWidth { get; set; }

    public double UpperFlangeThickness { get; set; }

    public double BottomFlangeWidth { get; set; }

    public double BottomFlangeThickness { get; set; }

    public double Height { get; set; }

    public double WebThickness { get; set; }

    public double WebDistance { get; set; }

    public double Overlap { get; set; }

    public CssAlignment WebAlignment { get; set; }

    public bool MirrorY { get; set; }
  }
}

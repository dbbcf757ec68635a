using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A welded triangular box: a flange Width x FlangeThickness and two webs WebThickness thick
  /// meeting WebDistance apart at the Height, mirrored by MirrorY.
  /// </summary>
  public class CrossSectionBoxTriangle : CrossSection
  {
    public double Height { get; set; }

    public double Width { get; set; }

    public double FlangeThickness { get; set; }

    public double WebThickness { get; set; }

    public double WebDistance { get; set; }

    public bool MirrorY { get; set; }
  }
}

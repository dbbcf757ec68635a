using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// Two rolled profiles side by side (CrossSectionPart1, CrossSectionPart2) DistaceBetweenProfiles
  /// apart (clear).
  /// </summary>
  public class PairCrossSection : CrossSection
  {
    public ICrossSection CrossSectionPart1 { get; set; }

    public ICrossSection CrossSectionPart2 { get; set; }

    public double DistaceBetweenProfiles { get; set; }
  }
}

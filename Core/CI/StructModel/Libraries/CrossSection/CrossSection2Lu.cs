using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// Two angles back to back forming a U, their short legs up (ShortLegUp), mirrored by MirrorY.
  /// </summary>
  public class CrossSection2Lu : PairCrossSection
  {
    public bool ShortLegUp { get; set; }

    public bool MirrorY { get; set; }
  }
}

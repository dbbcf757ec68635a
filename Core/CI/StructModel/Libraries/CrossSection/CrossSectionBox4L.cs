using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A box of four rolled angles (CrossSection), one at each corner.
  /// </summary>
  public class CrossSectionBox4L : CrossSection
  {
    public ICrossSection CrossSection { get; set; }
  }
}

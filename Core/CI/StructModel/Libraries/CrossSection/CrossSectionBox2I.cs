using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A box of two rolled I (CrossSection), flange tip to flange tip.
  /// </summary>
  public class CrossSectionBox2I : CrossSection
  {
    public ICrossSection CrossSection { get; set; }
  }
}

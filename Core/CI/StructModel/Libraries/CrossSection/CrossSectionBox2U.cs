using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A box of two rolled channels (CrossSection), toe to toe.
  /// </summary>
  public class CrossSectionBox2U : CrossSection
  {
    public ICrossSection CrossSection { get; set; }
  }
}

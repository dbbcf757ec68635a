using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A T cut from a rolled I: CrossSection is the I it is cut from.
  /// </summary>
  public class CrossSectionTI : CrossSection
  {
    public ICrossSection CrossSection { get; set; }
  }
}

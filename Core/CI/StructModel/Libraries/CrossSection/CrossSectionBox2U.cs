using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A box of two rolled channels (CrossSection), toe to toe.
  /// (No file of the first commit holds this class.)
  /// </summary>
  public class CrossSectionBox2U : CrossSection
  {
    public ICrossSection CrossSection { get; set; }
  }
}

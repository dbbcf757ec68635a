using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// Two rolled I side by side.
  /// </summary>
  public class CrossSection2I : PairCrossSection
  {
  }
}
